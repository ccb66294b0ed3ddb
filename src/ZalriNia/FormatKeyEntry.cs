/*
 * Holds one format entry as strings: terminal id, symbology, code length, primary flag, and the
 * data with its left and right search arguments. The setters store values as given, and most
 * getters turn null into "".
 */
using System;

namespace ZalriNia
{
	[Serializable]
	public class FormatKeyEntry : IDisposable
	{
		// media type 
		private string m_pStrTermID;

		// code type - 6 
		private string m_pStrSymbology;

		// code length - 4 
		private string m_pStrCodeLength;

		// primary - 5 
		private string m_pStrPrimary;

		// secondary - Note: one of (Data, Command, Characters)
		// 6 
		private string m_pStrData;

		// search 1 - leftarg 
		private string m_pStrLeft;

		// search 2 - rightarg 
		private string m_pStrRight;
		private sbyte m_cPrimary;

		public void SetTermID(string f_pStrTermID)
		{
			m_pStrTermID = f_pStrTermID;
		}

		public void SetSymbology(string f_pStrSymbology)
		{
			m_pStrSymbology = f_pStrSymbology;
		}

		public void SetCodeLength(string f_pStrCodeLength)
		{
			m_pStrCodeLength = f_pStrCodeLength;
		}

		/// <summary>
		/// "0" for the primary format, "1" to "3" for an alternate one; the byte form holds its first
		/// character.
		/// </summary>
		public void SetPrimary(string f_pStrPrimary)
		{
			m_pStrPrimary = f_pStrPrimary;
			// A null or empty string stores '0'; "2" stores (sbyte)'2', which is 50.
			m_cPrimary = (sbyte)(f_pStrPrimary != null && f_pStrPrimary.Length > 0 ? f_pStrPrimary[0] : '0');
		}

		public void SetData(string f_pStrData, string f_pStrLeft, 
							string f_pStrRight)
		{
			m_pStrData	= f_pStrData;
			m_pStrLeft	= f_pStrLeft;	
			m_pStrRight = f_pStrRight;
		}

		public string GetTermID()
		{
			if(m_pStrTermID != null)
			{
				 return m_pStrTermID; 
			}
			else
			{
				return "";
			}
		}
		public string GetSymbology()
		{
			if(m_pStrSymbology != null)
			{
				 return m_pStrSymbology; 
			}
			else
			{
				return "";
			}
		}
		public string GetCodeLength()
		{
			if(m_pStrCodeLength != null)
			{
				 return m_pStrCodeLength; 
			}
			else
			{
				return "";
			}
		}
		
		/// <summary>
		/// Needs an unsafe context and a pointer to writable memory; it copies the byte form set by
		/// SetPrimary.
		/// </summary>
		unsafe public void GetPrimary(sbyte * f_cPrimary)
		{
			*f_cPrimary = m_cPrimary;
		}

		/// <summary>
		/// Unlike the other getters, this passes the stored string unchanged, so it gives null
		/// until SetPrimary has been called.
		/// </summary>
		public void GetPrimary(ref string f_pStrPrimary)
		{
			f_pStrPrimary = m_pStrPrimary;
		}

		public string GetData() 
		{
			if(m_pStrData != null)
			{
				 return m_pStrData; 
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Suppresses finalization and does nothing else; no field is released or cleared.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
