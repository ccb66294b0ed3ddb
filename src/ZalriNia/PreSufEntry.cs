using System;

namespace ZalriNia
{
	// note that this entry class contains the raw string
	// You will have to go pick out the strings from this
	// if you want to just get the symbology ID for example.
	[Serializable]
	public class PreSufEntry : IDisposable
	{
		// is prefix or not (is suffix)
		private bool m_bIsAPrefix;

		// symbology
		private string m_pStrSymbology;

		// our data
		private string m_pStrData;

		// our left search
		private string m_pStrLeft;

		// our right search
		private string m_pStrRight;

		/// <summary>
		/// The text is stored the same way for prefixes and suffixes. Whether it is a prefix is set
		/// only by SetIsAPrefix and defaults to false.
		/// </summary>
		public void SetData(string f_pStrPrefix, string f_pStrLeft, 
							string f_pStrRight)
		{
			m_pStrData	= f_pStrPrefix;
			m_pStrLeft	= f_pStrLeft;	
			m_pStrRight = f_pStrRight;
		}

		public void SetSymbology(string f_pStrSymbology)
		{
			m_pStrSymbology = f_pStrSymbology;
		}

		/// <summary>
		/// These may return null, unlike the FormatKeyEntry getters.
		/// </summary>
		public string GetData() 
		{
			return m_pStrData; 
		}

		public string GetSymbology()
		{
			return m_pStrSymbology;
		}

		public bool IsAPrefix()
		{
			return m_bIsAPrefix;
		}

		public void SetIsAPrefix(bool f_bPrefix)
		{
			m_bIsAPrefix = f_bPrefix;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
