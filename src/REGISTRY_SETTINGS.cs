/// <summary>
/// Holds control settings plus the last baseline image, command file and ini file strings.
/// </summary>
public struct REGISTRY_SETTINGS
{
	public SAVE_LOAD_SETTINGS controlSettings;
	public string pStrLastBaselineImage;
	public string pStrLastCmdFile;
	public string pStrLastIniFile;
}
