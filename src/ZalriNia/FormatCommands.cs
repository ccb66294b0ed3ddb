using System;
using System.Collections;
using System.Resources;

namespace ZalriNia
{	
	public partial class FormatCommands
	{
		private class COMMAND_TYPE
		{
			public string m_pStrCommand;
			public string m_pStrTitle;
			public string m_pStrDescription;
			public string m_pStrBox1;
			public string m_pStrBox2;
			public int m_nLengthData1;
			public int m_nLengthData2;
			public bool m_bNumeric1;
			public bool m_bNumeric2;
		};

		/// <summary>
		/// Static, so every instance shares these 40 slots, while the count is kept per instance.
		/// The count must not exceed 40, and that many slots must be filled before lookups.
		/// </summary>
		private static COMMAND_TYPE[] m_Command = new COMMAND_TYPE[40];	

		// number of entries in command table
		private int m_nTotalNumCommands;

		/// <summary>
		/// Uppercases the caller's string through ref, using the current culture. Table commands
		/// must be stored in uppercase to match.
		/// </summary>
		private int GetCommandIndex(ref string f_pStrCommand)
		{
			f_pStrCommand = f_pStrCommand.ToUpper();

			int i;
			for(i=0; i<m_nTotalNumCommands; i++)
			{
				// The string == here compares ordinally and exactly.
				if(m_Command[i].m_pStrCommand == f_pStrCommand)
					break;
			}

			if(i < m_nTotalNumCommands)
				return i;

			return -1;
		}

		private string GetStringLiteral(string f_pStrLiteralId)
		{
			return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
		}

		public int GetNumCommands()
		{
			return m_nTotalNumCommands;
		}

		/// <summary>
		/// Adds to the list without clearing it first.
		/// </summary>
		public void GetAllTitleStrings(ref ArrayList f_pStrarrayTitles)
		{
			for(int i=0; i<m_nTotalNumCommands; i++)
			{
				f_pStrarrayTitles.Add(m_Command[i].m_pStrTitle);
			}
		}

		public int GetLengthData1(ref string f_pStrCommand)
		{
			// The caller's string is overwritten with the RemoveCurlyBrace result, uppercased.
			f_pStrCommand = RemoveCurlyBrace(f_pStrCommand);
			int nCommandIndex = GetCommandIndex(ref f_pStrCommand);

			if(nCommandIndex >= 0)
				return m_Command[nCommandIndex].m_nLengthData1;
			
			// An unknown command also gives 0, the same as a command with zero length.
			return 0;
		}

		public int GetLengthData2(ref string f_pStrCommand)
		{
			f_pStrCommand = RemoveCurlyBrace(f_pStrCommand);
			int nCommandIndex = GetCommandIndex(ref f_pStrCommand);

			if(nCommandIndex >= 0)
				return m_Command[nCommandIndex].m_nLengthData2;
			
			return 0;
		}

		public bool GetNumeric1(ref string f_pStrCommand)
		{
			f_pStrCommand = RemoveCurlyBrace(f_pStrCommand);
			int nCommandIndex = GetCommandIndex(ref f_pStrCommand);

			if(nCommandIndex >= 0)
				return m_Command[nCommandIndex].m_bNumeric1;

			return false;
		}

		public bool GetNumeric2(ref string f_pStrCommand)
		{
			f_pStrCommand = RemoveCurlyBrace(f_pStrCommand);
			int nCommandIndex = GetCommandIndex(ref f_pStrCommand);

			if(nCommandIndex >= 0)
				return m_Command[nCommandIndex].m_bNumeric2;

			return false;
		}
	}
}
