/*
 * Holds one description string for a configuration file and serializes it by hand through
 * ISerializable. The value is stored under the key "m_strFileDescription", and the deserializing
 * constructor reads it back from that key.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace ZalriNia
{
    [Serializable]
    public class ConfigurationFileInfo : ISerializable
    {
        public String m_strFileDescription;

        #region Constructors

        /// <summary>
        /// Called by the formatter during deserialization; GetString throws a
        /// SerializationException when the key is absent, so this constructor and GetObjectData
        /// must use the same key.
        /// </summary>
        public ConfigurationFileInfo(SerializationInfo info, StreamingContext context)
        {
            m_strFileDescription = info.GetString("m_strFileDescription");  
        }

        public ConfigurationFileInfo(string f_strFileDesc)
        {
            m_strFileDescription = f_strFileDesc;
        }

        #endregion

        #region ISerializable Members

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_strFileDescription",m_strFileDescription);
        }

        #endregion
    }
}
