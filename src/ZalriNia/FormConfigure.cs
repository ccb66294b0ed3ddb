/*
 * Lays out one device's settings as Windows Forms controls on a scrolling, maximized page and
 * reports user actions through a single event. Callers size each control with the Determine
 * methods and pass that size to the matching Add method. The Add methods place controls through
 * PlaceControl at m_oCurrentLocation, which each one moves down a row. AddStaticHeaderControl must
 * run for a static group before any control is placed in it, because PlaceControl grows that
 * group's box. Every control's Tag holds a ControlInfo with its kind, settings table index, static
 * group and help id. The handlers map clicks, focus changes and combo box changes to
 * m_configureEvents values and raise m_pEventHandler.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace ZalriNia
{
    public partial class FormConfigure : System.Windows.Forms.Form
    {
        //
        // Members
        //
        public ResourceManager m_pRm;
        /// <summary>
        /// Font family name used when measuring text for control sizes.
        /// </summary>
        public string m_strFont;

        /// <summary>
        /// Indexed by static group number and static, so every page shares the same entries; each
        /// element must be created before AddStaticHeaderControl or PlaceControl reads it.
        /// </summary>
        public static STATICGROUPTYPE[] m_oStaticGroup = new STATICGROUPTYPE[30];
        /// <summary>
        /// Where the next control goes: in form coordinates at first, then relative to the current
        /// static group box once AddStaticHeaderControl resets it.
        /// </summary>
        public FormRect m_oCurrentLocation;
        public static Point[] m_oButtonPosition= new Point[30];
        public int m_nRadioNumber = 0;
        /// <summary>
        /// Set to false while the check box, edit box, radio group and combo box Add methods create
        /// controls and set their values, then set back to true.
        /// </summary>
        public bool m_bIsFromUser = true;
        public System.Drawing.Size m_oMaxFormSize = new Size(395, 562);
        public System.Windows.Forms.CheckBox m_pChkCheckBox = null;
        public System.Windows.Forms.Button m_pBtnButton = null;
        public System.Windows.Forms.TextBox m_pTbTextBox = null;
        public System.Windows.Forms.Label m_pLbEditLabel = null;
        public System.Windows.Forms.GroupBox m_pGbStaticHeader = null;
        public System.Windows.Forms.GroupBox m_pGroupBox = null;
        public System.Windows.Forms.ComboBox m_pCbComboBox = null;
        private System.Windows.Forms.ToolBar m_ConfigureToolBar;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The device whose settings this page shows, as passed to the constructor.
        /// </summary>
        public Device m_pCurrentDevice = null;
        public TextBox m_pCurrentFocusedTxtBox = null;
        private static int m_nUniqueValue = 0;

        //
        // Event handler delegate and events. The enumeration specifies the type of the events.
        //
        public delegate void ConfigureFormEventHandler (object sender, int eventIndex, System.EventArgs e);
        
        /// <summary>
        /// Event indices passed as eventIndex. They count up from 1, so EV_BUTTON_CLICK is 10 and
        /// EV_COMBOBOX_CHANGED is 29; inserting or reordering members changes the numbers handlers
        /// receive. This form raises only the button, data wizard, text box focused, text box
        /// changed and combo box changed events.
        /// </summary>
        public enum m_configureEvents
        {
            EV_FILE_OPEN = 1,
            EV_FILE_SAVE,
            EV_FILE_SAVE_AS,
            EV_PRINT_CONFIGURATION,
            EV_PRINT_CLONE_BAR_CODE,
            EV_FILE_PRINT_PREVIEW,
            EV_FILE_PRINT_SETTINGS,
            EV_FILE_PREFERENCES,
            EV_FILE_EXIT,
            EV_BUTTON_CLICK,
            EV_DATA_WIZARD_CLICK,
            EV_TEXT_BOX_CHANGED,
            EV_TEXT_BOX_FOCUSED,
            EV_EDIT_FILE_DESC,
            EV_WINDOW_NEXT,
            EV_WINDOW_PREV,
            EV_WINDOW_POPUP,
            EV_VIEW_PORT_SETTINGS_WINDOW,
            EV_VIEW_CONFIGURE_TOOLBAR,
            EV_VIEW_APPLICATION_EXPLORER,
            EV_VIEW_DEFAULT_LAYOUT,
            EV_COMMUNICATION_WINDOW,
            EV_DEVICE_CONNECT,
            EV_DEVICE_DISCONNECT,
            EV_DEVICE_WRITE_SETTINGS,
            EV_DEVICE_WRITE_ALL_TABLES,
            EV_HELP_ABOUT,
            EV_HELP_ID,
            EV_COMBOBOX_CHANGED

        }

        //
        // Describes a static group box on the form.
        //
        public class STATICGROUPTYPE
        {
            /// <summary>
            /// Group caption. The name "None" means no box is shown and the group's controls go
            /// straight onto the page.
            /// </summary>
            public string m_strName;
            public int m_nStartIndex;
            public int m_nNumberControls;
            /// <summary>
            /// The rectangle the group box started from, copied from m_oCurrentLocation when the
            /// header is created.
            /// </summary>
            public FormRect m_oBox;
            public bool m_bExists;
            /// <summary>
            /// Set by AddStaticHeaderControl. PlaceControl grows this box to fit each control it
            /// adds.
            /// </summary>
            public System.Windows.Forms.GroupBox m_pGbStaticGroupBox;
        }

        //
        // To raise the event 
        //
        public event ConfigureFormEventHandler m_pEventHandler;

        protected void raise_m_pEventHandler(Object i1, System.Int32 i2, System.EventArgs i3)
        {
            // With no subscribers the event is null, and calling it would throw a
            // NullReferenceException.
            if (m_pEventHandler != null)
                m_pEventHandler(i1, i2, i3);
        }
        //
        // Creates an empty page for f_pDevice; ConfigureManager adds its controls. A device with
        // several keyboard tables gets the table choice at the top of the page.
        //
        public FormConfigure(string f_strFont, Device f_pDevice)
        {
            // Form properties such as Font and Text must be set before controls are added and
            // measured.
            InitializeComponent();
            m_strFont = f_strFont;
            m_pCurrentDevice = f_pDevice;
            // All four values are equal, so placement starts at the page's top-left margin of 8.
            m_oCurrentLocation = new FormRect(8, 8, 8, 8);
            if (f_pDevice.DisplayTableBox())
            {
                m_pLbEditLabel = new Label();
                m_pLbEditLabel.Text = GetStringLiteral("IDS_CONFIGURE_TABLE");
                m_pLbEditLabel.Location = new Point(8, 11);
                m_pLbEditLabel.AutoSize = true;
                m_pCbComboBox = new ComboBox();
                m_pCbComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                m_pCbComboBox.Location = new Point(64, 8);
                m_pCbComboBox.Width = 48;
                // Items are the table numbers "1" to N, so list index 0 stands for table 1.
                for (int i = 1; i <= f_pDevice.GetNumberOfTables(); i++)
                    m_pCbComboBox.Items.Add(i.ToString());
                // GetCurrentTable must return an index from 0 to N-1, or ComboBox throws
                // ArgumentOutOfRangeException.
                m_pCbComboBox.SelectedIndex = f_pDevice.GetCurrentTable();
                // No setting behind it: the main window takes a change as the choice of table.
                m_pCbComboBox.Tag = NewControlInfo(ControlInfo.m_ctrlType.CTRL_COMBO_BOX, -1, -1, "");
                // The handler is attached after SelectedIndex is set, so the initial selection
                // raises no EV_COMBOBOX_CHANGED.
                m_pCbComboBox.SelectedIndexChanged += new System.EventHandler(OnComboBox_Changed);
                Controls.Add(m_pLbEditLabel);
                Controls.Add(m_pCbComboBox);
                // Moves the first static group below the table row, which sits at y 8 to 11.
                m_oCurrentLocation = new FormRect(8, 40, 8, 40);
            }
        }

        //
        // This function determines the size of an edit box
        //
        public void DetermineEditSize(string strControl, string f_pStrTypeName, ref Device Device, int f_nIndex, ref SizeF pStaticTextSize, ref SizeF pEditSize, ref System.Drawing.Size Control, bool bBlock)
        {
            // Sample text whose measured width sets the edit box width.
            string pStr;
            // Read even for blocks, so f_nIndex must be a valid settings index in every case.
            DeviceSetting pSetting = (DeviceSetting)Device.m_ObArraySettings[f_nIndex];

            // A block is sized for 20 wide characters whatever its contents.
            if (bBlock==true)
            {
                pStr = "WWWWWWWWWWWWWWWWWWWW";
            } 
            else
            {
                // An editable field is sized for the digits of its maximum; for example, m_nMax
                // 255 gives "255". A read-only field is sized for the value it shows.
                if (pSetting.IsReadOnly()==false && f_pStrTypeName!="EDIT_READONLY")
                {
                    pStr = System.Convert.ToString(pSetting.m_nMax);
                }
                else
                {
                    pStr = pSetting.GetCurrentValue(Device);
                }
            }
            // Two wide characters of padding, so "255" is measured as "255WW".
            pStr+="WW";

            // Measured at 20 points. The 3 extra units of height apply to both the label and the
            // edit box.
            pEditSize= MfxStringToDialogUnits(pStr, 20, m_strFont);
            pEditSize.Height = pEditSize.Height + 3;
            // The label gets one extra wide character of room.
            pStr = strControl+"W"; 
            pStaticTextSize = MfxStringToDialogUnits(pStr, 20, m_strFont);
            pStaticTextSize.Height = pStaticTextSize.Height + 3;
            //
            // The static window is too small.
            // Local hack to improve graphic quality.
            //
            if (strControl.CompareTo("Minimum Length")==0)
            {
                // Two more units of width for this one label.
                pStaticTextSize.Width = pStaticTextSize.Width + 2;
            }
            // Results go back through the ref parameters. The whole row is the label and edit box
            // side by side, as tall as the edit box.
            Control.Height = (int)(pEditSize.Height);
            Control.Width = (int)(pStaticTextSize.Width + pEditSize.Width);
        }


        //
        // This functions determines the size of a non edit box control (button, check box, group box, combo box)
        //
        public void DetermineControlSize(string f_pStrControlName, ref Size Control)
        {
            // Adds a fixed 17 to the text width and 3 to the height. For example, text measuring
            // 60 by 12 gives a control of 77 by 15.
            Size l_oTextSize = MfxStringToDialogUnits(f_pStrControlName, 20, m_strFont);
            Control.Width = l_oTextSize.Width + 17;
            Control.Height = l_oTextSize.Height + 3;
        }

        public Size MfxStringToDialogUnits(String str, int nPoints, string strFontName)
        {
            Size l_pSize;
            Font l_pFont;

            // The font is four times nPoints (20 gives 80 points), which enlarges the measured
            // size before the scaling below.
            l_pFont = new Font(strFontName, nPoints << 2);
            // MeasureString returns pixels for the temporary button's Graphics.
            SizeF PixelSize = new Button().CreateGraphics().MeasureString(str, l_pFont);
            l_pFont.Dispose();
            l_pSize = MfxPixelsToDialogUnits(ref PixelSize, nPoints, strFontName);
            return l_pSize;
        }

        public Size MfxPixelsToDialogUnits(ref SizeF PixelSize, int l_nPoints, string l_pStrFontName)
        {
            Size  l_pSize = new Size();
	        Rectangle l_pClientRect;

	        l_pClientRect = DisplayRectangle;
	        // Scales pixels by 100 and divides by the form's DisplayRectangle right and bottom
	        // edges, so results change with the form's display area. For example, 400 pixels over
	        // a right edge of 792 gives 400*100/792 = 50, truncated.
	        l_pSize.Width =  (int)((PixelSize.Width * 100)  / l_pClientRect.Right );
	        l_pSize.Height = (int)((PixelSize.Height * 100) / l_pClientRect.Bottom);
	        return l_pSize;
        }
        //
        // This function determines the number of radio buttons in a group box.
        //
        public unsafe void DetermineNumberOfButtons(string f_pStrTypeName, ref System.Collections.ArrayList strarrayButton, int* l_nNumberOfButtons, int* l_nNumInColumn1, ref bool bTwoColumns)
        {
            string pStr;
            int index, length;
            //
            // Remove "N/A" if any.
            //
            if (strarrayButton.Count>0)
            {
                // Removes every "N/A" entry from the caller's list in place. Callers pass a clone
                // so the setting's own list keeps its entries.
                for (index=0;index<strarrayButton.Count;index++)
                {
                    pStr = (string)strarrayButton[index];
                    if (string.Compare(pStr, "N/A") == 0 )
                    {
                        strarrayButton.RemoveAt(index);
                        // The next entry moved into this slot, so the index steps back to test it
                        // too.
                        index--;
                    }
                }
            }

            length = strarrayButton.Count;
            *l_nNumberOfButtons = length;

            
            // A group shows at most 30 buttons; later entries are left out.
            if (*l_nNumberOfButtons > 30)
            {
                *l_nNumberOfButtons = 30;
            }

            if (f_pStrTypeName=="RADIO2")
            {
                // The first column takes n/2+1 buttons. Five buttons split as 3 and 2, and four as
                // 3 and 1.
                bTwoColumns = true;
                *l_nNumInColumn1 = *l_nNumberOfButtons / 2 + 1;
            }
            else
            {
                bTwoColumns = false;
                *l_nNumInColumn1 = *l_nNumberOfButtons;
            }
        }
        //
        // This function determines the size of a group of radio buttons: its caption over one or
        // two columns of buttons (RADIO2), one per entry of the setting's list.
        //
        public unsafe void DetermineGroupBoxSize(ref Size Control, Device Device, string f_pStrControlName, string f_pStrCommandName, string f_pStrTypeName, string f_pStrGroupListName)
        {
            // A command name with no settings entry makes this index lookup fail.
            DeviceSetting pSetting = (DeviceSetting)Device.m_ObArraySettings[Device.GetSettingsTableIndex(f_pStrCommandName)];
            ArrayList strarrayButton = (ArrayList)pSetting.m_strarrayFileList.Clone();
            int nButtons, nInColumn1;
            bool bTwoColumns = false;
            Size oButton = new Size(), oSize = new Size();

            DetermineNumberOfButtons(f_pStrTypeName, ref strarrayButton, &nButtons, &nInColumn1, ref bTwoColumns);
            // The widest and tallest button set one cell size shared by all buttons.
            for (int i = 0; i < nButtons; i++)
            {
                DetermineControlSize((string)strarrayButton[i], ref oSize);
                oButton.Width = Math.Max(oButton.Width, oSize.Width);
                oButton.Height = Math.Max(oButton.Height, oSize.Height);
            }
            DetermineControlSize(f_pStrControlName, ref oSize);
            // 16 units of margin across and 24 for the caption and bottom edge. For example, three
            // buttons 20 high in one column give 3*(20+2)+24 = 90. AddGroupBoxControl reverses
            // this formula to get each button's cell.
            Control.Width = Math.Max(oSize.Width, oButton.Width * (bTwoColumns ? 2 : 1)) + 16;
            Control.Height = nInColumn1 * (oButton.Height + 2) + 24;
        }

        //
        // This function determines the size of a combo box with its label above it.
        //
        public void DetermineComboSize(ref Size Control, DeviceSetting f_pSetting)
        {
            Size oSize = new Size();

            // Width is the widest entry, including the 17 that DetermineControlSize adds; an empty
            // list gives width 0.
            Control.Width = 0;
            Control.Height = 0;
            for (int i = 0; i < f_pSetting.m_strarrayFileList.Count; i++)
            {
                DetermineControlSize((string)f_pSetting.m_strarrayFileList[i], ref oSize);
                Control.Width = Math.Max(Control.Width, oSize.Width);
                Control.Height = Math.Max(Control.Height, oSize.Height);
            }
            // Two rows, one for the label and one for the combo box, plus 4. AddComboBoxControl
            // moves down half of this height between the two.
            Control.Height = 2 * Control.Height + 4;
        }
        //
        // This function adds the static header to the form.
        //
        public void AddStaticGroupHeaderToControlCollection(int f_nGroupBoxNum)
        {
            // A group that was never created or is named "None" gets no box on the form;
            // PlaceControl has already put the controls of a "None" group on the page.
            if (m_oStaticGroup[f_nGroupBoxNum].m_pGbStaticGroupBox != null && string.Compare(m_oStaticGroup[f_nGroupBoxNum].m_strName, "None") != 0 )
            {
                 Controls.Add(m_oStaticGroup[f_nGroupBoxNum].m_pGbStaticGroupBox);
            }
        }
        //
        // Creates the group box of the static group f_nNumber at m_oCurrentLocation; the group's
        // controls then go in rows from its top left.
        //
        public void AddStaticHeaderControl(int f_nNumber)
        {
            m_pGbStaticHeader = new GroupBox();
            m_pGbStaticHeader.Text = m_oStaticGroup[f_nNumber].m_strName;
            // FromLTRB takes a width of Right-Left and a height of Bottom-Top, so an equal start
            // such as (8,8,8,8) gives an empty box that PlaceControl then grows.
            m_pGbStaticHeader.Bounds = Rectangle.FromLTRB(m_oCurrentLocation.Left, m_oCurrentLocation.Top, m_oCurrentLocation.Right, m_oCurrentLocation.Bottom);
            m_pGbStaticHeader.Tag = NewControlInfo(ControlInfo.m_ctrlType.CTRL_STATIC_HEADER, -1, f_nNumber, "");
            m_oStaticGroup[f_nNumber].m_oBox = m_oCurrentLocation;
            m_oStaticGroup[f_nNumber].m_pGbStaticGroupBox = m_pGbStaticHeader;
            // From here on positions are inside the new group box; the top of 20 leaves room for
            // its caption.
            m_oCurrentLocation = new FormRect(8, 20, 8, 20);
        }

        public void AddCheckBoxControl(int f_nStaticBoxNum, string f_pStrControlName, int f_nIndex, ref Size Control, DeviceSetting f_pSetting, ref Device Device, string f_pStrHelpID)
        {
            // Checked is set while m_bIsFromUser is false. The form listens only to Click, so this
            // programmatic change raises no event.
            m_bIsFromUser = false;
            m_pChkCheckBox = new CheckBox();
            m_pChkCheckBox.Text = f_pStrControlName;
            m_pChkCheckBox.Size = Control;
            // Only the value "1" counts as checked; any other value leaves the box clear.
            m_pChkCheckBox.Checked = f_pSetting.GetCurrentValue(Device) == "1";
            m_pChkCheckBox.Click += new System.EventHandler(OnButton_Click);
            PlaceControl(f_nStaticBoxNum, m_pChkCheckBox, 0, NewControlInfo(ControlInfo.m_ctrlType.CTRL_CHECK_BUTTON, f_nIndex, f_nStaticBoxNum, f_pStrHelpID));
            // Each row advances by the control height plus 6 units of spacing.
            m_oCurrentLocation.Top += Control.Height + 6;
            m_bIsFromUser = true;
        }

        //
        // Adds a label and its edit box. In the data edit wizard mode a BLOCK (prefix, suffix,
        // data format) is a button that opens the Data Formatter instead.
        //
        public void AddEditBoxControl(string f_pStrControlName, string f_pStrTypeName, int f_nIndex, int f_nStaticBoxNum, ref Size Control, ref Device Device, bool bBlock, string f_pStrHelpID, string f_strTreeNodeName)
        {
            DeviceSetting pSetting = (DeviceSetting)Device.m_ObArraySettings[f_nIndex];
            SizeF oSizeStatic = new SizeF(), oSizeEdit = new SizeF();
            ControlInfo.m_ctrlType eType = ControlInfo.m_ctrlType.CTRL_TEXT_BOX;
            ControlInfo pInfo;

            // Block types win over read-only: a read-only BLOCK is still CTRL_BLOCK.
            if (f_pStrTypeName == "BLOCK")
                eType = ControlInfo.m_ctrlType.CTRL_BLOCK;
            else if (f_pStrTypeName == "BLOCK_STRING")
                eType = ControlInfo.m_ctrlType.CTRL_BLOCK_STRING;
            else if (f_pStrTypeName == "EDIT_READONLY" || pSetting.IsReadOnly())
                eType = ControlInfo.m_ctrlType.CTRL_TEXT_READONLY;
            pInfo = NewControlInfo(eType, f_nIndex, f_nStaticBoxNum, f_pStrHelpID);
            // Overrides the page caption that NewControlInfo stores by default.
            pInfo.m_strTreeNodeName = f_strTreeNodeName;

            m_bIsFromUser = false;
            DetermineEditSize(f_pStrControlName, f_pStrTypeName, ref Device, f_nIndex, ref oSizeStatic, ref oSizeEdit, ref Control, bBlock);
            if (eType == ControlInfo.m_ctrlType.CTRL_BLOCK && Device.m_bDataEditWizardMode)
            {
                m_pBtnButton = new Button();
                m_pBtnButton.Text = f_pStrControlName;
                // The button is as wide as the label plus 17 and takes the row's height.
                m_pBtnButton.Size = new Size((int)oSizeStatic.Width + 17, Control.Height);
                m_pBtnButton.Click += new System.EventHandler(OnDataFormat_Click);
                PlaceControl(f_nStaticBoxNum, m_pBtnButton, 0, pInfo);
            }
            else
            {
                m_pLbEditLabel = new Label();
                m_pLbEditLabel.Text = f_pStrControlName;
                m_pLbEditLabel.Size = new Size((int)oSizeStatic.Width, Control.Height);
                m_pLbEditLabel.TextAlign = ContentAlignment.MiddleLeft;
                // The label gets its own ControlInfo; the text box shares pInfo, which carries the
                // tree node name.
                PlaceControl(f_nStaticBoxNum, m_pLbEditLabel, 0, NewControlInfo(ControlInfo.m_ctrlType.CTRL_EDIT_LABEL, f_nIndex, f_nStaticBoxNum, f_pStrHelpID));
                m_pTbTextBox = new TextBox();
                m_pTbTextBox.Size = new Size((int)oSizeEdit.Width, Control.Height);
                m_pTbTextBox.Text = pSetting.GetCurrentValue(Device);
                m_pTbTextBox.ReadOnly = eType == ControlInfo.m_ctrlType.CTRL_TEXT_READONLY;
                // Focus entering raises EV_TEXT_BOX_FOCUSED. Leaving raises EV_TEXT_BOX_CHANGED,
                // so a value is reported when focus leaves, not on each keystroke.
                m_pTbTextBox.Enter += new System.EventHandler(OnControl_Focused);
                m_pTbTextBox.Leave += new System.EventHandler(OnControl_LeftFocus);
                // The text box starts where the label ends, offset by the label width.
                PlaceControl(f_nStaticBoxNum, m_pTbTextBox, (int)oSizeStatic.Width, pInfo);
            }
            m_oCurrentLocation.Top += Control.Height + 6;
            m_bIsFromUser = true;
        }

        //
        // Adds a group of radio buttons, one per entry of the setting's list except "N/A". Each
        // button's ControlInfo holds the value it stands for (m_strText).
        //
        public unsafe void AddGroupBoxControl(int TreeNodeNum, int f_nStaticBoxNum, ref Size Control, DeviceSetting f_pSetting, ref Device Device, int f_nIndex, string f_pStrControlName, string f_pStrCommandName, string f_pStrTypeName, string f_pStrGroupListName, string f_pStrHelpID)
        {
            // A clone, so removing "N/A" for the count leaves the setting's list intact.
            ArrayList strarrayButton = (ArrayList)f_pSetting.m_strarrayFileList.Clone();
            int nButtons, nInColumn1, nButton = 0;
            bool bTwoColumns = false;
            string strCurrent = f_pSetting.GetCurrentValue(Device);

            m_bIsFromUser = false;
            DetermineNumberOfButtons(f_pStrTypeName, ref strarrayButton, &nButtons, &nInColumn1, ref bTwoColumns);
            m_pGroupBox = new GroupBox();
            m_pGroupBox.Text = f_pStrControlName;
            m_pGroupBox.Size = Control;
            PlaceControl(f_nStaticBoxNum, m_pGroupBox, 0, NewControlInfo(ControlInfo.m_ctrlType.CTRL_GROUP_BOX, f_nIndex, f_nStaticBoxNum, f_pStrHelpID));
            // Reverses DetermineGroupBoxSize. For a height of 90 with 3 buttons per column, each
            // cell is (90-24)/3 = 22 high.
            int nWidth = (Control.Width - 16) / (bTwoColumns ? 2 : 1);
            // Math.Max keeps the divisor at least 1 when the list has no buttons.
            int nHeight = (Control.Height - 24) / Math.Max(nInColumn1, 1);
            // Stops after nButtons, so the cap of 30 from DetermineNumberOfButtons also holds
            // here.
            for (int i = 0; i < f_pSetting.m_strarrayFileList.Count && nButton < nButtons; i++)
            {
                if (string.Compare((string)f_pSetting.m_strarrayFileList[i], "N/A") == 0)
                    continue;
                RadioButton pRadio = new RadioButton();
                ControlInfo pInfo = NewControlInfo(ControlInfo.m_ctrlType.CTRL_RADIO_BUTTON, f_nIndex, f_nStaticBoxNum, f_pStrHelpID);
                // Uses the original list index i, not nButton, so values stay paired with their
                // display text when "N/A" entries are skipped. If m_strarrayList is shorter, the
                // index itself is the value.
                pInfo.m_strText = i < f_pSetting.m_strarrayList.Count ? (string)f_pSetting.m_strarrayList[i] : i.ToString();
                pInfo.m_pRadioBtnGroupBox = m_pGroupBox;
                pRadio.Text = (string)f_pSetting.m_strarrayFileList[i];
                // Buttons before nInColumn1 go in the first column and the rest in the second,
                // each column restarting at row 0. With five RADIO2 buttons, buttons 0 to 2 fill
                // column one and 3 to 4 fill column two.
                pRadio.Bounds = new Rectangle(8 + (nButton < nInColumn1 ? 0 : nWidth), 18 + (nButton < nInColumn1 ? nButton : nButton - nInColumn1) * nHeight, nWidth, nHeight);
                // The button whose value equals the current setting starts checked. Radio buttons
                // in one GroupBox uncheck each other.
                pRadio.Checked = pInfo.m_strText == strCurrent;
                pRadio.Tag = pInfo;
                pRadio.Click += new System.EventHandler(OnButton_Click);
                m_pGroupBox.Controls.Add(pRadio);
                nButton++;
            }
            m_oCurrentLocation.Top += Control.Height + 6;
            m_bIsFromUser = true;
        }

        //
        // Adds a button that sends its command (COMMAND, MSGCMD or DEFCMD, kept in the button's
        // ControlInfo.m_strButtonType).
        //
        public void AddCommandBoxControl(int f_nStaticBoxNum, string f_pStrTypeName, string f_pStrControlName, int f_nIndex, ref Size Control, string f_pStrHelpID)
        {
            ControlInfo pInfo = NewControlInfo(ControlInfo.m_ctrlType.CTRL_BUTTON, f_nIndex, f_nStaticBoxNum, f_pStrHelpID);

            // The type name (COMMAND, MSGCMD or DEFCMD) tells the receiver how to send the
            // command; the caption is kept too.
            pInfo.m_strButtonType = f_pStrTypeName;
            pInfo.m_strText = f_pStrControlName;
            m_pBtnButton = new Button();
            m_pBtnButton.Text = f_pStrControlName;
            m_pBtnButton.Size = Control;
            m_pBtnButton.Click += new System.EventHandler(OnButton_Click);
            PlaceControl(f_nStaticBoxNum, m_pBtnButton, 0, pInfo);
            m_oCurrentLocation.Top += Control.Height + 6;
        }

        public void AddComboBoxControl(int f_nStaticBoxNum, string f_pStrControlName, int f_nIndex, ref Size Control, DeviceSetting f_pSetting, ref Device Device, string f_pStrHelpID)
        {
            m_bIsFromUser = false;
            m_pLbEditLabel = new Label();
            m_pLbEditLabel.Text = f_pStrControlName;
            m_pLbEditLabel.AutoSize = true;
            PlaceControl(f_nStaticBoxNum, m_pLbEditLabel, 0, NewControlInfo(ControlInfo.m_ctrlType.CTRL_EDIT_LABEL, f_nIndex, f_nStaticBoxNum, f_pStrHelpID));
            // Moves half the precomputed height down so the combo box sits under its label.
            m_oCurrentLocation.Top += Control.Height / 2;
            m_pCbComboBox = new ComboBox();
            m_pCbComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // InitComboBox sets the combo box width itself; Control.Width is not applied.
            InitComboBox(m_pCbComboBox, f_pSetting, ref Device);
            // Attached after InitComboBox sets SelectedIndex, so filling the list raises no change
            // event.
            m_pCbComboBox.SelectedIndexChanged += new System.EventHandler(OnComboBox_Changed);
            PlaceControl(f_nStaticBoxNum, m_pCbComboBox, 0, NewControlInfo(ControlInfo.m_ctrlType.CTRL_COMBO_BOX, f_nIndex, f_nStaticBoxNum, f_pStrHelpID));
            // Adds the remaining half plus spacing, so the row always totals Control.Height + 6
            // even for odd heights. For example, 45 gives 22, then 45-22+6 = 29, for 51 in all.
            m_oCurrentLocation.Top += Control.Height - Control.Height / 2 + 6;
            m_bIsFromUser = true;
        }

        //
        // Puts a control of the static group f_nGroupBoxNum at f_nLeft in the group's current row
        // and grows the group box to hold it. A group named "None" is not shown, so its controls
        // go on the page itself.
        //
        private void PlaceControl(int f_nGroupBoxNum, Control f_pControl, int f_nLeft, ControlInfo f_pInfo)
        {
            // Null until AddStaticHeaderControl has run for this group; the growth below would
            // then throw.
            GroupBox pBox = m_oStaticGroup[f_nGroupBoxNum].m_pGbStaticGroupBox;

            f_pControl.Location = new Point(m_oCurrentLocation.Left + f_nLeft, m_oCurrentLocation.Top);
            f_pControl.Tag = f_pInfo;
            // The box grows to keep an 8-unit margin past the control. A control at (8,20) sized
            // 100 by 20 makes the box at least 116 by 48.
            pBox.Width = Math.Max(pBox.Width, f_pControl.Right + 8);
            pBox.Height = Math.Max(pBox.Height, f_pControl.Bottom + 8);
            if (string.Compare(m_oStaticGroup[f_nGroupBoxNum].m_strName, "None") == 0)
            {
                // The box of a "None" group is never added to the form, so its position is added
                // to turn box coordinates into page coordinates.
                f_pControl.Location += (Size)pBox.Location;
                Controls.Add(f_pControl);
            }
            else
                pBox.Controls.Add(f_pControl);
        }

        private ControlInfo NewControlInfo(ControlInfo.m_ctrlType f_eType, int f_nIndex, int f_nGroupBoxNum, string f_strHelpId)
        {
            ControlInfo pInfo = new ControlInfo();
            // Stored as an int; receivers cast it back to ControlInfo.m_ctrlType.
            pInfo.m_nCtrlType = (int)f_eType;
            pInfo.m_nSettingsTableIndex = f_nIndex;
            pInfo.m_nGroupIndex = f_nGroupBoxNum;
            pInfo.m_strHelpId = f_strHelpId;
            // Defaults to the page's caption. AddEditBoxControl overrides it.
            pInfo.m_strTreeNodeName = Text;
            return pInfo;
        }
        //
        // This function initializes the combo box
        //
        public void InitComboBox(ComboBox pComboBox, DeviceSetting f_pSetting, ref Device Device)
        {
            int indexValue,length,pixelLength,j=0;
            string strCurrentValue;
            string strEntry;
            string strDefault = null;
            string strValue;
            int nIndex = 0;

            pixelLength = -1;
            
            // Starts empty, so calling this again rebuilds the list.
            pComboBox.Items.Clear();
            length = f_pSetting.m_strarrayFileList.Count;

            if (length > 0 )
            {
                Graphics oGraphics = pComboBox.CreateGraphics();

                //
                // Fill the combo box and measure the widest entry.
                //
                for (int i = 0; i < length; i++)
                {
                    strEntry = f_pSetting.m_strarrayFileList[i].ToString();
                    // Each entry passes through Module.RemoveWhiteSpaces before it is shown. "N/A"
                    // and empty entries are left out, so item positions can differ from list
                    // positions.
                    strEntry = Module.RemoveWhiteSpaces(strEntry);
                    if (strEntry != "N/A" && strEntry != "" )
                    {
                        pComboBox.Items.Add(strEntry);
                        SizeF oSize = oGraphics.MeasureString(strEntry, pComboBox.Font);
                        j = (int)oSize.Width;
                        if (j > pixelLength)
                        {
                            // The widest shown entry, in pixels, sets the combo box width below.
                            pixelLength = j;
                        }
                    }
                }
                if (pComboBox.Items.Count > 0)
                {
                    //
                    // Get the index for the file.
                    //
                    strCurrentValue = f_pSetting.GetCurrentValue(Device);
                    indexValue = 0;
                    // Finds the position of the current value in m_strarrayList, the values that
                    // pair with m_strarrayFileList's display texts.
                    while (indexValue < f_pSetting.m_strarrayFileList.Count)
                    {
                        if (indexValue >= f_pSetting.m_strarrayList.Count)
                            break;
                        if (string.Compare((string)f_pSetting.m_strarrayList[indexValue], strCurrentValue) == 0)
                            break;
                        indexValue++;
                    }

                    if (indexValue < f_pSetting.m_strarrayFileList.Count && indexValue < f_pSetting.m_strarrayList.Count)
                    {
                        // Maps the value to its display text. Example: values {"0","1","2"}, texts
                        // {"Off","N/A","On"} and current "2" give "On". That entry is item 1 of
                        // {"Off","On"}, not item 2, so the item is found by text.
                        strDefault = (string)f_pSetting.m_strarrayFileList[indexValue];
                    }
                    else
                        strDefault = null;

                    //
                    // Go through the combo box list and find the current value.
                    //
                    nIndex = 0;
                    while (nIndex < pComboBox.Items.Count)
                    {
                        strValue = (string)pComboBox.Items[nIndex];
                        if (strValue == strDefault )
                        {                            
                            break;
                        }
                        nIndex++;
                    }
                    if (nIndex >= pComboBox.Items.Count)
                    {
                        // No matching entry: the first item is selected instead.
                        nIndex = 0;
                    }
                    // 10 pixels of room past the widest entry. With no shown items, neither the
                    // width nor the selection is set.
                    pComboBox.Width = pixelLength+10;
                    pComboBox.SelectedIndex = nIndex;
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Maximized page with no control box. AutoScroll lets pages taller than the window scroll.
        /// </summary>
        private void InitializeComponent()
        {
            //  
            // FormConfigure 
            //  
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            AutoScroll = true;
            AutoScrollMargin = new System.Drawing.Size(10, 10);
            ClientSize = new System.Drawing.Size(792, 673);
            ControlBox = false;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            HelpButton = true;
            MinimizeBox = false;
            Name = "FormConfigure";
            Text = "FormConfigure";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
        }
        #endregion

        /// <summary>
        /// Check boxes, radio buttons and command buttons all share this handler; the receiver
        /// tells them apart by the ControlInfo in the sender's Tag.
        /// </summary>
        public void OnButton_Click(object sender, System.EventArgs e)
        {
            raise_m_pEventHandler(sender, (int)m_configureEvents.EV_BUTTON_CLICK, e);
        }

        private void OnDataFormat_Click(object sender, System.EventArgs e)
        {
            raise_m_pEventHandler(sender, (int)m_configureEvents.EV_DATA_WIZARD_CLICK, e);
        }

        private void OnControl_Focused(object sender, System.EventArgs e)
        {
            raise_m_pEventHandler(sender, (int)m_configureEvents.EV_TEXT_BOX_FOCUSED, e);
        }

        private void OnControl_LeftFocus(object sender, System.EventArgs e)
        {
            // Raised whenever a text box loses focus, whether or not its text changed.
            raise_m_pEventHandler(sender, (int)m_configureEvents.EV_TEXT_BOX_CHANGED, e);
        }

        private void OnComboBox_Changed(object sender, System.EventArgs e)
        {
            raise_m_pEventHandler(sender, (int)m_configureEvents.EV_COMBOBOX_CHANGED, e);
        }

        //
        // Raises the leave focus event for the text box that currently has the focus.
        //
        public void RaiseLeaveFocusEvent()
        {
            // The exact type-name match covers plain TextBox only. This reports the focused text
            // box's value at once, without waiting for it to lose focus, and passes null
            // EventArgs.
            if (ActiveControl != null && ActiveControl.GetType().ToString() == "System.Windows.Forms.TextBox")
            {
                OnControl_LeftFocus(ActiveControl, null);
            }
        }

        private string GetStringLiteral(string f_pStrLiteralId)
        {

            // Looks up the literal by its id; the constructor uses it for the table label.
            return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
        }
	
    }

}
