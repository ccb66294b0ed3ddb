using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace ZalriNia
{
	/// <summary>
	/// Lets a configuration file create only the program's own types and the plain framework types
	/// they hold (strings, numbers, lists), so a file cannot make the program build other objects.
	/// </summary>
	public class ConfigurationFileBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type pType = Type.GetType(typeName + ", " + assemblyName, false);
			Type pElement = pType != null && pType.IsArray ? pType.GetElementType() : pType;
			if (pElement == null || !(pElement.Assembly == typeof(Device).Assembly || pElement.IsPrimitive || pElement == typeof(string)
				|| pElement == typeof(object) || pElement == typeof(ArrayList) || pElement == typeof(StringCollection)))
				throw new SerializationException(typeName + " is no part of a configuration");
			return pType;
		}
	}
}
