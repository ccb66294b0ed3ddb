namespace ZalriNia;
using System;
using System.Windows.Forms;
using XtendedMenu;

/// <summary>
/// Describes one generated dialog control and links it to its entry in the device settings table.
/// </summary>
public class ControlInfo : IDisposable
{
    public enum m_ctrlType
    {
        CTRL_CHECK_BUTTON = 0x1,
        CTRL_BUTTON = 0x2,
        CTRL_GROUP_BOX = 0x3,
        CTRL_COMBO_BOX = 0x4,
        CTRL_RADIO_BUTTON = 0x5,
        CTRL_TEXT_BOX = 0x6,
        CTRL_BLOCK = 0x7,
        CTRL_BLOCK_STRING = 0x8,
        CTRL_TEXT_READONLY = 0x9,
        CTRL_EDIT_LABEL = 0xa,
        CTRL_STATIC_HEADER = 0xb,
        CTRL_NEXT_BUTTON = 0xc,
        CTRL_BACK_BUTTON = 0xd,
        CTRL_CANCEL_BUTTON = 0xe,
        CTRL_HELP_BUTTON = 0xf,
        CTRL_APPLY_BUTTON = 0x10
    }
    /// <summary>
    /// Holds an m_ctrlType value, stored as an int.
    /// </summary>
    public int m_nCtrlType;					// Type of control;
    /// <summary>
    /// Index into Device.m_ObArraySettings; GetSettingsTableIndex returns -1 when the command is
    /// not found.
    /// </summary>
    public int m_nSettingsTableIndex;			// Index in the settings table
    public int m_nGroupIndex;					// index of the group box
    public string m_strText;
    public string m_strButtonType;			// "normal", "accent", "last";
    public string m_strHelpId;
    public string m_strTreeNodeName;          // Name of the corresponding node in the CTransportSXM's dialog tree
    public GroupBox m_pRadioBtnGroupBox;

    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }
}
