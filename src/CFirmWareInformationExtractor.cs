/*
 * Reads header values from a firmware file: each getter passes an upper-case key ending in '=' to
 * GetField, which scans the file line by line and returns the trimmed text after the first line
 * starting with that key.
 */
using System;
using System.IO;
public class CFirmWareInformationExtractor
{
	private string m_filename;
	public CFirmWareInformationExtractor(string f_filename)
	{
		m_filename = f_filename;
	}
	public CFirmWareInformationExtractor()
	{ }

	// The fields a firmware file carries in lines before its records, e.g. "Revision=22" (no ':',
	// which would start a record).
	public string GetProduct()
	{
		return GetField("PRODUCT=");
	}
	public string GetRevision()
	{
		return GetField("REVISION=");
	}
	public string GetDate()
	{
		return GetField("DATE=");
	}
	public string GetDescription()
	{
		return GetField("DESCRIPTION=");
	}

	 protected string GetField(string strTitle)
	{
		string strLine;
		string strResult = null;
		try
		{
			StreamReader sr = new StreamReader(m_filename);
			while (true)
			{
				strLine = sr.ReadLine();
				if (strLine == null)
				{
					sr.Close();
					return strResult;
				}
				if (strLine.Length >= strTitle.Length)
				{
					string temp = strLine.Substring(0, strTitle.Length);
					temp = temp.ToUpper();
					// Only the line's prefix is upper-cased, so the key must already be
					// upper-case; "Revision= 22 " matches "REVISION=" and yields "22". No matching
					// line or a missing file gives null.
					if (string.Compare(temp, strTitle) == 0)
						break;
				}
			}
			strResult = strLine.Substring(strTitle.Length);
			sr.Close();
			strResult = strResult.Trim();
		}
		catch (FileNotFoundException)
		{ }
		return strResult;
	}
}
