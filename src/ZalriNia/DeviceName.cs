using System;

namespace ZalriNia
{
	// here is how real device number and rev num work
	// every device has a food
	// the foods for base number class is the rev num
	// the foods for rev number class is the prod id
	// the child food is what determines which foods you are compatible with 
	// IMPORTANT, the food only takes into account prod id in a limited way
	// the name class takes the entire prod id into account
	//<prod id> <base number> <rev num>
	//   109      0            2            109 0 2
	//  ?4?1      ?            *            all 4real devices
	//  ?8?1      ?            *            all 4real century
	//  ?8?1      ?            21           all 4real century with a rev of 2.1
	//    ?        ?            *            all real devices 
	
	[Serializable]
	public partial class DeviceName
	{
		public enum IS_PROD_ID_MATCH_RETURN_CODES
		{
			PRODUCT_ID_MISMATCH = 0,
			PRODUCT_ID_PARTIAL_MATCH,
			PRODUCT_ID_FULL_MATCH
		};

		protected string m_strBaseNumber;
		protected uint m_nRevNumber;
		protected int m_nIndex;
		protected int m_nDeviceID;

		/// <summary>
		/// Static, so one device file is shared by every DeviceName.
		/// </summary>
		private static MatrixDeviceDataFile m_pDeviceFile;

		public string m_strProdID;

		/// <summary>
		/// Index and ID are worked out again from the copied names, not copied.
		/// </summary>
		public DeviceName(ref DeviceName Name)
		{
			// note, uses the full prod id from the copy constructor
			m_strBaseNumber = Name.m_strBaseNumber;
			m_nRevNumber	= Name.m_nRevNumber;
			m_strProdID		= Name.m_strProdID;
			DetermineDeviceIndex();
			DetermineDeviceID();
		}

		public DeviceName(ref string strFile)
		{
		// info from data file contributes as far as how you define the base number
		// and rev number of a device, also it determines the compatibility 
			SetName(ref strFile);
		}

		/// <summary>
		/// The device list: one row per known device, columns as m_strarrayDeviceTitles, read from
		/// DeviceList.txt next to the program on first use.
		/// </summary>
		public static MatrixDeviceDataFile GetDeviceFile()
		{
			if(m_pDeviceFile == null)
			{
				System.Collections.ArrayList strarrayTitles = new System.Collections.ArrayList(m_strarrayDeviceTitles);
				m_pDeviceFile = new MatrixDeviceDataFile(System.IO.Path.Combine(
					AppDomain.CurrentDomain.BaseDirectory, "DeviceList.txt"), strarrayTitles, "|");
			}
			return m_pDeviceFile;
		}

		private static readonly string[] m_strarrayDeviceTitles =
			{ "ProdID", "BaseNumber", "RevNum", "DeviceType", "Name", "DataFile", "Linear", "DeviceID", "Tables" };

		/// <summary>
		/// Takes "&lt;prod id&gt; &lt;base number&gt; &lt;rev num&gt;" (further words are ignored) and looks
		/// the device up in the device list.
		/// </summary>
		public void SetName(ref string strFile)
		{
			string[] strarrayParts = strFile.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			m_strProdID		= strarrayParts.Length > 0 ? strarrayParts[0] : "";
			m_strBaseNumber	= strarrayParts.Length > 1 ? strarrayParts[1] : "";
			m_nRevNumber	= 0;
			if(strarrayParts.Length > 2)
				UInt32.TryParse(strarrayParts[2], out m_nRevNumber);
			DetermineDeviceIndex();
			DetermineDeviceID();
		}

		/// <summary>
		/// m_nIndex becomes the first device-list row whose prod id matches ('?' any character),
		/// whose base number is equal or '?', and whose revision is equal or '*'; -1 when none.
		/// </summary>
		private void DetermineDeviceIndex()
		{
			MatrixDeviceDataFile pDeviceFile = GetDeviceFile();
			string strProdID = null, strBase = null, strRev = null;
			m_nIndex = -1;
			for(int i = 0; i < pDeviceFile.GetNumTableEntries() && m_nIndex < 0; i++)
			{
				pDeviceFile.GetItem(i, "ProdID", ref strProdID);
				pDeviceFile.GetItem(i, "BaseNumber", ref strBase);
				pDeviceFile.GetItem(i, "RevNum", ref strRev);
				if(IsProdIDMatch(strProdID, m_strProdID) != (int)IS_PROD_ID_MATCH_RETURN_CODES.PRODUCT_ID_MISMATCH
					&& (strBase == "?" || strBase == m_strBaseNumber)
					&& (strRev == "*" || strRev == m_nRevNumber.ToString()))
					m_nIndex = i;
			}
		}

		private void DetermineDeviceID()
		{
			m_nDeviceID = -1;
			if(m_nIndex >= 0)
				m_nDeviceID = Module.ConvertAToI(GetItem("DeviceID"));
		}

		/// <summary>
		/// The device-list column f_pStrTitle of this device's row ("" for a device not in the list).
		/// </summary>
		public string GetItem(string f_pStrTitle)
		{
			string strItem = "";
			if(m_nIndex >= 0)
				GetDeviceFile().GetItem(m_nIndex, f_pStrTitle, ref strItem);
			return strItem;
		}

		public bool IsDeviceLinear()
		{
			return GetItem("Linear") == "Y";
		}

		public bool IsMatch(ref string f_strProductList)
		{
			return true;
		}

		public string GetBaseNumberString()
		{
			return m_strBaseNumber;
		}

		public uint GetRevNumber()
		{
			return m_nRevNumber;
		}

		public int GetDeviceIndex()
		{
			return m_nIndex;
		}

		public int GetDeviceID()
		{
			return m_nDeviceID;
		}

		/// <summary>
		/// Returns the field by reference, so callers can overwrite the prod id in place.
		/// </summary>
		public ref string GetProdIDString()
		{
			return ref m_strProdID;
		}

		/// <summary>
		/// Only a non-negative device index counts as valid.
		/// </summary>
		public bool IsValid()
		{
			// is this ready for production?
			bool bRet=false;
			if(m_nIndex>=0)
				bRet=true;
			return bRet;
		}

		public bool IsOffline()
		{
			// Several RevNum of 999 are off line
			return m_nRevNumber == 999;
		}

		public void SetProdID(string strName)
		{
			m_strProdID=strName;
		}

		/// <summary>
		/// '?' in either string matches any character, and only the shorter length is compared.
		/// "?4?1" against "1401" gives 2, against "14" gives 1, against "1501" gives 0. '*' gets no
		/// special meaning here.
		/// </summary>
		public int IsProdIDMatch(string f_str1, string f_str2)
		{
			// returns one of IS_PROD_ID_MATCH_RETURN_CODES:
			// mismatch, partial match (lengths differ) or full match

			int retValue,i;

			// get the shortest string
			if(f_str1.Length!=f_str2.Length)
				retValue=1;		/* lets say partial match */
			else			
				retValue=2;

			int Length; 
			Length=f_str1.Length; 
			if(f_str2.Length < Length) 
				Length=f_str2.Length;

			for(i=0;i<Length;i++)
			{
				if(f_str1[i] != f_str2[i] && f_str1[i] != '?' && f_str2[i] != '?')
				{
					retValue=0;
					break;
				}
			}

			return retValue;
		}
	}
}
