/*
 * Keeps a table of format commands, each with a title, a description and up to two data boxes with
 * a length and a numeric flag. The constructor fills the table once per instance through
 * AddCommand, taking the texts from the string table. Every public lookup first strips a "{code}"
 * title down to its code with RemoveCurlyBrace, then finds the row with GetCommandIndex by an
 * exact match on the uppercased code. A code that matches no row gives 0, false or empty texts
 * rather than an error.
 */
using System;
using System.Collections;
using System.Resources;

namespace ZalriNia
{	
	public partial class FormatCommands
	{
		/// <summary>
		/// One row of the command table: the code, its texts, and for each of the two data boxes a
		/// length (0 for no box) and whether it takes digits.
		/// </summary>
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
		/// Static and shared by every instance, while m_nTotalNumCommands belongs to each instance,
		/// so each new FormatCommands refills the array from slot 0; the 40 slots hold the 22
		/// commands added, and a forty-first add would throw IndexOutOfRangeException.
		/// </summary>
		private static COMMAND_TYPE[] m_Command = new COMMAND_TYPE[40];	

		// number of entries in command table
		private int m_nTotalNumCommands;

		/// <summary>
		/// Fills the command table: each command's title, description and box texts come from the
		/// string table entry IDS_FMTCMD_&lt;command&gt; ("title|description|box 1|box 2"; an empty box
		/// text means the command has no such box). Character boxes take one character, number
		/// boxes two digits.
		/// </summary>
		public FormatCommands()
		{
			m_nTotalNumCommands = 0;
			AddCommand("F1", 1, 0, false, false);
			AddCommand("F2", 2, 1, true, false);
			AddCommand("F3", 1, 1, false, false);
			AddCommand("E9", 2, 0, true, false);
			AddCommand("F4", 1, 2, false, true);
			AddCommand("B3", 0, 0, false, false);
			AddCommand("B4", 0, 0, false, false);
			AddCommand("F5", 2, 0, true, false);
			AddCommand("F6", 2, 0, true, false);
			AddCommand("F7", 0, 0, false, false);
			AddCommand("EA", 0, 0, false, false);
			AddCommand("F8", 1, 0, false, false);
			AddCommand("F9", 1, 0, false, false);
			AddCommand("E6", 1, 0, false, false);
			AddCommand("E7", 1, 0, false, false);
			AddCommand("FB", 1, 0, false, false);
			AddCommand("FC", 0, 0, false, false);
			AddCommand("E4", 1, 1, false, false);
			AddCommand("E5", 0, 0, false, false);
			AddCommand("FE", 1, 0, false, false);
			AddCommand("EC", 0, 0, false, false);
			AddCommand("ED", 0, 0, false, false);
		}

		private void AddCommand(string f_pStrCommand, int f_nLengthData1, int f_nLengthData2, bool f_bNumeric1, bool f_bNumeric2)
		{
			// Appending "|||" guarantees at least four fields: "Title|Desc" becomes
			// "Title|Desc|||", which leaves both box texts empty, and a null literal concatenates
			// as empty, which leaves every text empty.
			string[] pStrarrayTexts = (GetStringLiteral("IDS_FMTCMD_" + f_pStrCommand) + "|||").Split('|');
			COMMAND_TYPE pCommand = new COMMAND_TYPE();
			pCommand.m_pStrCommand = f_pStrCommand;
			pCommand.m_pStrTitle = pStrarrayTexts[0];
			pCommand.m_pStrDescription = pStrarrayTexts[1];
			pCommand.m_pStrBox1 = pStrarrayTexts[2];
			pCommand.m_pStrBox2 = pStrarrayTexts[3];
			pCommand.m_nLengthData1 = f_nLengthData1;
			pCommand.m_nLengthData2 = f_nLengthData2;
			pCommand.m_bNumeric1 = f_bNumeric1;
			pCommand.m_bNumeric2 = f_bNumeric2;
			m_Command[m_nTotalNumCommands++] = pCommand;
		}

		/// <summary>
		/// A title starts with its command in curly braces ("{F1} Send all characters"): returns the
		/// command between the braces, or the trimmed string when it has none.
		/// </summary>
		private string RemoveCurlyBrace(string f_pStrCommand)
		{
			string pStrCommand = f_pStrCommand.Trim();
			int nClose = pStrCommand.IndexOf('}');
			// nClose > 0 demands a closing brace after the opening one; "{}" gives an empty
			// command, and text that does not start with a brace comes back whole.
			if(pStrCommand.StartsWith("{") && nClose > 0)
				return pStrCommand.Substring(1, nClose - 1).Trim();
			return pStrCommand;
		}

		private int GetCommandIndex(ref string f_pStrCommand)
		{
			// Writes the uppercased code back through ref; the table codes are uppercase, so "f2"
			// finds "F2".
			f_pStrCommand = f_pStrCommand.ToUpper();

			int i;
			for(i=0; i<m_nTotalNumCommands; i++)
			{
				if(m_Command[i].m_pStrCommand == f_pStrCommand)
					break;
			}

			// When nothing matches, the loop ends with i equal to the count, which gives -1.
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

		public void GetAllTitleStrings(ref ArrayList f_pStrarrayTitles)
		{
			for(int i=0; i<m_nTotalNumCommands; i++)
			{
				f_pStrarrayTitles.Add(m_Command[i].m_pStrTitle);
			}
		}

		public int GetLengthData1(ref string f_pStrCommand)
		{
			// Each lookup writes the brace-free, uppercased code back into the caller's string, so
			// "{e9} Foo" leaves "E9" behind.
			f_pStrCommand = RemoveCurlyBrace(f_pStrCommand);
			int nCommandIndex = GetCommandIndex(ref f_pStrCommand);

			if(nCommandIndex >= 0)
				return m_Command[nCommandIndex].m_nLengthData1;
			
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

		/// <summary>
		/// The description and the two box texts of a command (empty for an unknown command).
		/// </summary>
		public void GetTexts(ref string f_pStrCommand, ref string f_pStrDescription, ref string f_pStrBox1, ref string f_pStrBox2)
		{
			f_pStrCommand = RemoveCurlyBrace(f_pStrCommand);
			int nCommandIndex = GetCommandIndex(ref f_pStrCommand);
			bool bFound = nCommandIndex >= 0;

			f_pStrDescription = bFound ? m_Command[nCommandIndex].m_pStrDescription : "";
			f_pStrBox1 = bFound ? m_Command[nCommandIndex].m_pStrBox1 : "";
			f_pStrBox2 = bFound ? m_Command[nCommandIndex].m_pStrBox2 : "";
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
