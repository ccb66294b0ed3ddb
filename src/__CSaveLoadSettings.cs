/*
 * Saves imaging options into the application settings store under Imaging keys, reads them back,
 * and greys out a form's Close command. The writer turns each field of the nested control settings
 * into an int or string at a fixed key. The reader fetches the same keys and converts them back,
 * so the two key lists must change together. The two structs describe the full set of capture
 * options, including one exposure-and-gain pair per lighting profile.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Flags are held as short rather than bool. The registry methods widen them to int when writing
/// and cast back to short when reading.
/// </summary>
public struct SAVE_LOAD_SETTINGS
{
    public int nImgBottom;
    public int nImgRight;
    public int nImgTop;
    public int nImgLeft;
    public int uJpegPercent;
    public short bUseCaptureLEDs;
    public short bAutoCapture;
    public int nExposure;
    public int nGain;
    public int nFrameRate;
    public short bHistogram;
    /// <summary>
    /// This is the only string among the control fields, and it is stored as text under ImgType.
    /// </summary>
    public string pStrImgType;
    public short bHistogramStretch;
    public short bGammaCorrection;
    public short bDocumentFilter;
    public short bEdgeSharpen;
    public short bFlipImage;
    /// <summary>
    /// dGamma and dCycleTestSpeed are kept as doubles but persisted as int, so the fraction does
    /// not survive a save and load: a gamma of 2.2 is stored as 2 and read back as 2.0.
    /// </summary>
    public double dGamma;
    public int nUltraText;
    public int nEdgeSharpen;
    public uint dwEnables;
    public double dCycleTestSpeed;
    public int nCaptureProfile;
    /// <summary>
    /// Each lighting profile gets its own exposure and gain, saved under
    /// Imaging\&lt;Profile&gt;\Exposure and Imaging\&lt;Profile&gt;\Gain.
    /// </summary>
    public CAPTURE_SETTINGS BrightLight;
    public CAPTURE_SETTINGS LowLight;
    public CAPTURE_SETTINGS Manual;
    public CAPTURE_SETTINGS NormalLight;
}

public struct CAPTURE_SETTINGS
{
    public int nExposure;
    public int nGain;
}

public class CSaveLoadSettings
{
    /// <summary>
    /// These are the Win32 values for the system menu's Close command and the greyed menu-item
    /// state, used by Disable.
    /// </summary>
    private const int SC_CLOSE = 0xF060;
    private const int MF_GRAYED = 0x1;

    /// <summary>
    /// Every member that does work is static, so an instance carries no state.
    /// </summary>
    public CSaveLoadSettings()
    {
    }
    
    /// <summary>
    /// Writes every control field to its key, then the three last-used file paths if they are set.
    /// The key names do not always match the field names.
    /// </summary>
    public static void WriteImageSettingsToRegistry(REGISTRY_SETTINGS f_regSettings)
    {
        // The active flag goes to DocumentFilterActive, while nUltraText goes to DocumentFilter.
        // Likewise bHistogram uses HistoStretch and bHistogramStretch uses HistoStretchActive. The
        // reader uses the same pairs.
        CApplicationSettings.WriteSetting(@"Imaging\DocumentFilterActive", (int)f_regSettings.controlSettings.bDocumentFilter);
        CApplicationSettings.WriteSetting(@"Imaging\EdgeSharpenActive", (int)f_regSettings.controlSettings.bEdgeSharpen);
        CApplicationSettings.WriteSetting(@"Imaging\FlipImage", (int)f_regSettings.controlSettings.bFlipImage);
        CApplicationSettings.WriteSetting(@"Imaging\GammaCorrectionActive", (int)f_regSettings.controlSettings.bGammaCorrection);
        CApplicationSettings.WriteSetting(@"Imaging\HistoStretch", (int)f_regSettings.controlSettings.bHistogram);
        CApplicationSettings.WriteSetting(@"Imaging\HistoStretchActive", (int)f_regSettings.controlSettings.bHistogramStretch);
        CApplicationSettings.WriteSetting(@"Imaging\UseLEDS", (int)f_regSettings.controlSettings.bUseCaptureLEDs);
        // Casting to int drops the fraction here, e.g. a cycle speed of 1.5 is written as 1.
        CApplicationSettings.WriteSetting(@"Imaging\CycleSpeed", (int)f_regSettings.controlSettings.dCycleTestSpeed);
        CApplicationSettings.WriteSetting(@"Imaging\GammaCorrection", (int)f_regSettings.controlSettings.dGamma);
        CApplicationSettings.WriteSetting(@"Imaging\CaptureProfile", f_regSettings.controlSettings.nCaptureProfile);
        CApplicationSettings.WriteSetting(@"Imaging\EdgeSharpen", f_regSettings.controlSettings.nEdgeSharpen);
        CApplicationSettings.WriteSetting(@"Imaging\ImgBottom", f_regSettings.controlSettings.nImgBottom);
        CApplicationSettings.WriteSetting(@"Imaging\ImgLeft", f_regSettings.controlSettings.nImgLeft);
        CApplicationSettings.WriteSetting(@"Imaging\ImgRight", f_regSettings.controlSettings.nImgRight);
        CApplicationSettings.WriteSetting(@"Imaging\ImgTop", f_regSettings.controlSettings.nImgTop);
        CApplicationSettings.WriteSetting(@"Imaging\DocumentFilter", f_regSettings.controlSettings.nUltraText);
        CApplicationSettings.WriteSetting(@"Imaging\ImgType", f_regSettings.controlSettings.pStrImgType);
        CApplicationSettings.WriteSetting(@"Imaging\JpegQualFactor", f_regSettings.controlSettings.uJpegPercent);
        CApplicationSettings.WriteSetting(@"Imaging\BrightLight\Exposure", f_regSettings.controlSettings.BrightLight.nExposure);
        CApplicationSettings.WriteSetting(@"Imaging\BrightLight\Gain", f_regSettings.controlSettings.BrightLight.nGain);
        CApplicationSettings.WriteSetting(@"Imaging\LowLight\Gain", f_regSettings.controlSettings.LowLight.nGain);
        CApplicationSettings.WriteSetting(@"Imaging\LowLight\Exposure", f_regSettings.controlSettings.LowLight.nExposure);
        CApplicationSettings.WriteSetting(@"Imaging\Manual\Exposure", f_regSettings.controlSettings.Manual.nExposure);
        CApplicationSettings.WriteSetting(@"Imaging\Manual\Gain", f_regSettings.controlSettings.Manual.nGain);
        CApplicationSettings.WriteSetting(@"Imaging\NormalLight\Exposure", f_regSettings.controlSettings.NormalLight.nExposure);
        CApplicationSettings.WriteSetting(@"Imaging\NormalLight\Gain", f_regSettings.controlSettings.NormalLight.nGain);

        // A null path writes nothing, so whatever value is already stored under that key stays in
        // place.
        if (f_regSettings.pStrLastBaselineImage != null)
        {
            CApplicationSettings.WriteSetting(@"Imaging\LastOpenImageFile", f_regSettings.pStrLastBaselineImage);
        }

        if (f_regSettings.pStrLastCmdFile != null)
        {
            CApplicationSettings.WriteSetting(@"Imaging\LastCmdFile", f_regSettings.pStrLastCmdFile);
        }

        if (f_regSettings.pStrLastIniFile != null)
        {
            CApplicationSettings.WriteSetting(@"Imaging\LastIniFile", f_regSettings.pStrLastIniFile);
        }
    }

    /// <summary>
    /// Builds a fresh settings value and fills each control field from the key the writer uses for
    /// it, applying the reverse conversion.
    /// </summary>
    public static REGISTRY_SETTINGS ReadImageSettingsFromRegistry()
    {
        REGISTRY_SETTINGS f_regSettings = new REGISTRY_SETTINGS();

        // Convert.ToInt32 on a string returns 0 for null and throws FormatException for
        // non-integer text. A bad value under any key therefore stops the whole read.
        f_regSettings.controlSettings.bDocumentFilter = (short)System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\DocumentFilterActive"));
        f_regSettings.controlSettings.bEdgeSharpen = (short)System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\EdgeSharpenActive"));
        f_regSettings.controlSettings.bFlipImage = (short)System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\FlipImage"));
        f_regSettings.controlSettings.bGammaCorrection = (short)System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\GammaCorrectionActive"));
        f_regSettings.controlSettings.bHistogram = (short)System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\HistoStretch"));
        f_regSettings.controlSettings.bHistogramStretch = (short)System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\HistoStretchActive"));
        f_regSettings.controlSettings.bUseCaptureLEDs = (short)System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\UseLEDS"));
        // Gamma and cycle speed are parsed as integers to match the int form the writer stores,
        // then widened to double.
        f_regSettings.controlSettings.dCycleTestSpeed = (double)System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\CycleSpeed"));
        f_regSettings.controlSettings.dGamma = (double)System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\GammaCorrection"));
        f_regSettings.controlSettings.nCaptureProfile = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\CaptureProfile"));
        f_regSettings.controlSettings.nEdgeSharpen = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\EdgeSharpen"));
        f_regSettings.controlSettings.nImgBottom = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\ImgBottom"));
        f_regSettings.controlSettings.nImgLeft = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\ImgLeft"));
        f_regSettings.controlSettings.nImgRight = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\ImgRight"));
        f_regSettings.controlSettings.nImgTop = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\ImgTop"));
        f_regSettings.controlSettings.nUltraText = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\DocumentFilter"));
        // The image type is taken as returned, with no conversion or default.
        f_regSettings.controlSettings.pStrImgType = CApplicationSettings.ReadSetting(@"Imaging\ImgType");
        f_regSettings.controlSettings.uJpegPercent = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\JpegQualFactor"));
        f_regSettings.controlSettings.BrightLight.nExposure = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\BrightLight\Exposure"));
        f_regSettings.controlSettings.BrightLight.nGain = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\BrightLight\Gain"));
        f_regSettings.controlSettings.LowLight.nGain = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\LowLight\Gain"));
        f_regSettings.controlSettings.LowLight.nExposure = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\LowLight\Exposure"));
        f_regSettings.controlSettings.Manual.nExposure = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\Manual\Exposure"));
        f_regSettings.controlSettings.Manual.nGain = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\Manual\Gain"));
        f_regSettings.controlSettings.NormalLight.nExposure = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\NormalLight\Exposure"));
        f_regSettings.controlSettings.NormalLight.nGain = System.Convert.ToInt32(CApplicationSettings.ReadSetting(@"Imaging\NormalLight\Gain"));

        // The file paths are read without a null check, so whatever ReadSetting returns for a
        // missing key lands in these fields. The writer then skips them if that is null.
        f_regSettings.pStrLastBaselineImage = CApplicationSettings.ReadSetting(@"Imaging\LastOpenImageFile");
        f_regSettings.pStrLastCmdFile = CApplicationSettings.ReadSetting(@"Imaging\LastCmdFile");
        f_regSettings.pStrLastIniFile = CApplicationSettings.ReadSetting(@"Imaging\LastIniFile");

        return f_regSettings;
    }

    /// <summary>
    /// Greys out the Close entry in the form's window system menu.
    /// </summary>
    public static void Disable(Form form)
    {
        // Reading Handle creates the window handle if the form has not created one yet.
        IntPtr f_systemHandle = form.Handle;
        // The system menu is fetched with a revert flag of 0, and its Close item is greyed out.
        Module.EnableMenuItem(Module.GetSystemMenu(f_systemHandle.ToInt32(), 0), SC_CLOSE, MF_GRAYED);
    }
}
