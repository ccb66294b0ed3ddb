using System;
using System.Collections;
using System.IO;

namespace ZalriNia
{
	// Reads the Matrix device data files.
	// The structure of these files is seperated by the separator alone,
	// no brackets.
	public partial class MatrixDeviceDataFile 
	{
		/// <summary>
		/// Callers read rows straight from this list, so it is left public.
		/// </summary>
		public ArrayList            m_strarrayData;
		private int					m_nNumEntries;
		private static int			MAX_NUM_COLUMNS = 15;
		private int					m_nNumColumns;
		private ArrayList			m_strarrayTitle;
		private string				m_strFileName;
		private string				m_strSeparator;
		private StreamReader		m_pRead;
		
		public MatrixDeviceDataFile(string f_pStrFileName, 
			ArrayList f_strarrayTitle, string f_pStrSeparator)
		{
			m_strarrayData		= new ArrayList();
			m_strarrayTitle		= new ArrayList();
			SetupDataFile(f_pStrFileName, f_strarrayTitle, f_pStrSeparator);
		}

		public MatrixDeviceDataFile()
		{
			m_strarrayData		= new ArrayList();
			m_strarrayTitle		= new ArrayList();
		}
		
		// Set up our data file.
		public bool SetupDataFile(string f_pStrFileName, ArrayList f_strarrayTitle, string f_pStrSeparator)
		{
			// remove our buffer
			m_strarrayData.Clear();
			m_strarrayTitle.Clear();

			// This only reserves room for 15 titles; it adds no items.
			m_strarrayTitle.Capacity = MAX_NUM_COLUMNS;

			// copy over our filename
			m_strFileName = f_pStrFileName;

			// set the number of columns
			m_nNumColumns = f_strarrayTitle.Count;

			// see if the number of columns is less than MAX_NUM_COLUMNS
			if(m_nNumColumns > MAX_NUM_COLUMNS)
			{
				// On this path no titles are copied and the separator keeps its previous value.
				m_nNumColumns = MAX_NUM_COLUMNS;
				return false;
			}
			
			for(int i=0; i<m_nNumColumns; i++)
			{
				m_strarrayTitle.Insert(i, f_strarrayTitle[i]);
			}

			m_strSeparator		= f_pStrSeparator;
			
			// reset infor on the number of entries
			m_nNumEntries = 0;

			// read the rows, one per line
			m_pRead = new StreamReader(m_strFileName, System.Text.Encoding.GetEncoding(28591));
			string strLine;
			while((strLine = m_pRead.ReadLine()) != null)
			{
				if(strLine.Trim().Length == 0)
					continue;
				m_strarrayData.Add(strLine);
				m_nNumEntries++;
			}
			m_pRead.Close();
			return true;
		}

		/// <summary>
		/// Puts the field of row f_nRow under the column titled f_pStrTitle into f_pStrItem ("" when
		/// the row ends before it). False for an unknown row or title or a row that ends early.
		/// </summary>
		public unsafe bool GetItem(int f_nRow, string f_pStrTitle, ref string f_pStrItem)
		{
			f_pStrItem = "";
			int nColumn = m_strarrayTitle.IndexOf(f_pStrTitle);
			if(f_nRow < 0 || f_nRow >= m_nNumEntries || nColumn < 0)
				return false;

			string strRow = m_strarrayData[f_nRow].ToString();
			int nPosition = 0;
			for(int i=0; i<nColumn; i++)
			{
				if(nPosition >= strRow.Length)
					return false;
				SkipString(ref strRow, &nPosition);
			}
			if(nPosition >= strRow.Length)
				return false;
			return BuildString(ref strRow, &nPosition, nColumn == m_nNumColumns - 1, ref f_pStrItem, nColumn);
		}

		// Retrieve a complete row from our data
		public bool GetRow(int f_nIndex, ref ArrayList f_strarrayItem)
		{
			string strItem = null;

			bool bRet = true;

			// read in the data
			for(int i=0; i<m_nNumColumns; i++)
			{
				// Single & so GetItem runs for every column; the row is false if any one column
				// failed.
				bRet = GetItem(f_nIndex, m_strarrayTitle[i].ToString(), ref strItem) & bRet;
				// Expects an empty list; anything already in it is pushed back behind the new row.
				f_strarrayItem.Insert(i, strItem);
			}

			return bRet;
		}

		public int GetNumTableEntries()
		{
			return m_nNumEntries;
		}

		/// <summary>
		/// Appends one field, starting at *f_rPosition, to f_pStrReturn, so pass it in empty. Other
		/// columns stop on the separator without stepping past it. An empty field returns true
		/// without moving.
		/// </summary>
		private unsafe bool BuildString(ref string f_rStrInput, int *f_rPosition, 
                                                bool f_bLastColumn, ref string f_pStrReturn, int f_nColNum)
		{
			int nInputStrLength = f_rStrInput.Length;				

			if(*f_rPosition >= nInputStrLength)		// if we are out of string..
				return false;

			if(f_bLastColumn)	// if this is the last column, then get everything
			{
				while(*f_rPosition < nInputStrLength)
				{
					f_pStrReturn += Convert.ToString(f_rStrInput[*f_rPosition]);
					(*f_rPosition)++;
				}
			}
			else	// else, not the last column
			{
				// Convert.ToChar needs the separator to be exactly one character, or it throws.
				if (f_rStrInput[*f_rPosition] != Convert.ToChar(m_strSeparator))									
				{									
					while(true)
					{
                        // Columns 0, 3, 9 and 10 lose all whitespace, including inner spaces; the
                        // other columns are only trimmed at the ends.
                        switch (f_nColNum)
                        {
                            case 0:
                            case 3:
                            case 9:
                            case 10:
                                if (!Char.IsWhiteSpace(f_rStrInput[*f_rPosition]))
                                    f_pStrReturn += Convert.ToString(f_rStrInput[*f_rPosition]);
                                break;

                            default:
                                f_pStrReturn += Convert.ToString(f_rStrInput[*f_rPosition]);
                                break;
                        }

						(*f_rPosition)++;
						// Reaching the end before a separator returns false and leaves the partial
						// field untrimmed.
						if(*f_rPosition >= nInputStrLength)		// if we are out of string..
							return false;

						if(f_rStrInput[*f_rPosition] == Convert.ToChar(m_strSeparator))
							break;													
					}					
				}
			}

			f_pStrReturn = f_pStrReturn.TrimStart();
			f_pStrReturn = f_pStrReturn.TrimEnd();
			f_pStrReturn = f_pStrReturn.TrimEnd();

			return true;
		}
		
		/// <summary>
		/// Steps past one field and its separator. Returns true only for a non-empty field followed
		/// by a separator. An empty field is skipped but gives false.
		/// </summary>
		private unsafe bool SkipString(ref string f_pStrInputString, int *f_nPosition)
		{
			int nInputStrLength;
			bool bIsValid = false;

			nInputStrLength = f_pStrInputString.Length;
			if(*f_nPosition >= nInputStrLength)
				return false;					

			if(f_pStrInputString[*f_nPosition] != Convert.ToChar(m_strSeparator))
			{
				bIsValid = true;

				while(true)
				{
					(*f_nPosition)++;
					if(*f_nPosition >= nInputStrLength)
						return false;
					else
					{
						if(f_pStrInputString[*f_nPosition] == Convert.ToChar(m_strSeparator))
							break;
					}
				}
			}
			
			(*f_nPosition)++;
			return bIsValid;
		}
	}
}
