using System;
using System.Collections;
using Microsoft.VisualBasic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriNia
{
    //
    // This class controls and manages the "Configure" window.
    //
    public class ConfigureManager
    {
        //
        // Private (no direct access outside of class)
        //
        private Device m_rDevice;
        private MatrixDeviceDataFile m_rDevFile;
        private Int32 m_NumberOfTreeItems;
        static private string m_strDefaultFont;
        private bool m_bNewTreeNode = false;

        //
        // Friend (Access in the current asembly)
        //
        private static int m_currentFormBeingBuilt;
        private ArrayList m_rConfigureForms;
        private ArrayList m_strarrayTreeItemName;
        private System.Drawing.Size m_MaxFormSize;
        private System.Drawing.Rectangle m_oCurrentPosition;
        private BarCode m_NumberInTreeList;
        private int m_EntryNumber;
        private System.Drawing.Point[] m_oButtonPosition;

        //
        // Public
        //
        public int m_nCountOfFormsBuilt;

        public ConfigureManager()
        {
            //
            // Initializations
            //
            m_rDevice = null;
            m_rDevFile = null;
            m_rConfigureForms = new ArrayList();
            m_strarrayTreeItemName = new ArrayList();
            m_currentFormBeingBuilt = -1;
            m_strDefaultFont = "Microsoft Sans Serif";
            m_bNewTreeNode = false;
            m_nCountOfFormsBuilt = 0;
        }

        //
        // Hides and closes all configure forms.
        //
        public void DeleteAllForms()
        {
            int i;
            for (i = 0; i < m_rConfigureForms.Count; i++)
            {
                (m_rConfigureForms[i] as FormConfigure).Hide();
                (m_rConfigureForms[i] as FormConfigure).Close();
            }
            m_rConfigureForms.Clear();
        }
        //
        // This function sets the Device and MatriceDevice data file
        //
        public void SetupDeviceFile(ref Device Device, ref MatrixDeviceDataFile deviceFile)
        {
            m_rDevice = Device;
            m_rDevFile = deviceFile;
        }
        //
        // This function builds one configure form per tree node of the device data file, in the
        // file's order. Rows whose command the device has no setting for are skipped.
        //
        public void BuildForms()
        {
            ArrayList strarrayNodeRows = new ArrayList();
            string strCommand = null, strTab = null, strControl = null, strType = null, strStatic = null, strProducts = null, strGroupList = null, strSecured = null, strHelpID = null;

            DeleteAllForms();
            m_strarrayTreeItemName.Clear();
            m_nCountOfFormsBuilt = 0;
            for (int nRow = 0; nRow < m_rDevFile.GetNumTableEntries(); nRow++)
            {
                ArrayList strarrayRow = new ArrayList();
                m_rDevFile.GetRow(nRow, ref strarrayRow);
                ParseColumns(ref strarrayRow, ref strCommand, ref strTab, ref strControl, ref strType, ref strStatic, ref strProducts, ref strGroupList, ref strSecured, ref strHelpID);
                if (m_rDevice.GetSettingsTableIndex(strCommand) == -1)
                    continue;
                m_bNewTreeNode = !m_strarrayTreeItemName.Contains(strTab);
                if (m_bNewTreeNode)
                {
                    m_strarrayTreeItemName.Add(strTab);
                    strarrayNodeRows.Add(new ArrayList());
                }
                ((ArrayList)strarrayNodeRows[m_strarrayTreeItemName.IndexOf(strTab)]).Add(strarrayRow);
            }
            m_NumberOfTreeItems = m_strarrayTreeItemName.Count;
            for (int nTreeNode = 0; nTreeNode < GetNumberOfTreeItems(); nTreeNode++)
            {
                BuildForm(nTreeNode, (ArrayList)strarrayNodeRows[nTreeNode]);
            }
        }

        //
        // This function builds the form of one tree node: a box per static group, in the order
        // of the group's first row, stacked in columns no higher than the form's maximum size.
        //
        private void BuildForm(int f_nTreeNode, ArrayList f_strarrayRows)
        {
            ArrayList strarrayStatic = new ArrayList();
            string strCommand = null, strTab = null, strControl = null, strType = null, strStatic = null, strProducts = null, strGroupList = null, strSecured = null, strHelpID = null;
            FormConfigure pForm = new FormConfigure(m_strDefaultFont, m_rDevice);

            pForm.Text = (string)m_strarrayTreeItemName[f_nTreeNode];
            m_rConfigureForms.Add(pForm);
            m_currentFormBeingBuilt = f_nTreeNode;
            m_MaxFormSize = pForm.m_oMaxFormSize;
            m_EntryNumber = 0;
            foreach (ArrayList strarrayRow in f_strarrayRows)
            {
                if (!strarrayStatic.Contains(strarrayRow[4]))
                    strarrayStatic.Add(strarrayRow[4]);
            }
            m_oCurrentPosition = new Rectangle(pForm.m_oCurrentLocation.Left, pForm.m_oCurrentLocation.Top, 0, 0);
            int nColumnTop = m_oCurrentPosition.Top, nColumnRight = m_oCurrentPosition.Left;
            for (int nStatic = 0; nStatic < strarrayStatic.Count && nStatic < FormConfigure.m_oStaticGroup.Length; nStatic++)
            {
                ArrayList strarrayGroupRows = new ArrayList(), oSizes = new ArrayList();
                Size oGroupSize = new Size(0, 24);
                foreach (ArrayList strarrayRow in f_strarrayRows)
                {
                    ArrayList strarrayItem = strarrayRow;
                    if ((string)strarrayItem[4] != (string)strarrayStatic[nStatic])
                        continue;
                    ParseColumns(ref strarrayItem, ref strCommand, ref strTab, ref strControl, ref strType, ref strStatic, ref strProducts, ref strGroupList, ref strSecured, ref strHelpID);
                    Size oControl = new Size();
                    DetermineSize(ref oControl, ref m_rDevice, m_rDevice.GetSettingsTableIndex(strCommand), ref strCommand, ref strControl, ref strType, ref strGroupList);
                    strarrayGroupRows.Add(strarrayItem);
                    oSizes.Add(oControl);
                    oGroupSize.Width = Math.Max(oGroupSize.Width, oControl.Width + 16);
                    oGroupSize.Height += oControl.Height + 6;
                }
                // A group that does not fit below the previous one starts a new column.
                if (m_oCurrentPosition.Top + oGroupSize.Height > m_MaxFormSize.Height && m_oCurrentPosition.Top > nColumnTop)
                    m_oCurrentPosition.Location = new Point(nColumnRight + 8, nColumnTop);
                m_oCurrentPosition.Size = oGroupSize;

                FormConfigure.STATICGROUPTYPE pGroup = new FormConfigure.STATICGROUPTYPE();
                pGroup.m_strName = (string)strarrayStatic[nStatic];
                pGroup.m_nStartIndex = m_EntryNumber;
                pGroup.m_nNumberControls = strarrayGroupRows.Count;
                pGroup.m_bExists = true;
                FormConfigure.m_oStaticGroup[nStatic] = pGroup;
                pForm.m_oCurrentLocation = new FormRect(m_oCurrentPosition.Left, m_oCurrentPosition.Top, m_oCurrentPosition.Right, m_oCurrentPosition.Bottom);
                BuildStaticHeader(f_nTreeNode, nStatic);
                for (int i = 0; i < strarrayGroupRows.Count; i++)
                {
                    ArrayList strarrayItem = (ArrayList)strarrayGroupRows[i];
                    Size oControl = (Size)oSizes[i];
                    ParseColumns(ref strarrayItem, ref strCommand, ref strTab, ref strControl, ref strType, ref strStatic, ref strProducts, ref strGroupList, ref strSecured, ref strHelpID);
                    AddControl(f_nTreeNode, ref oControl, ref m_rDevice, m_rDevice.GetSettingsTableIndex(strCommand), nStatic, strControl, strCommand, strType, strStatic, strGroupList, strHelpID, pForm.Text);
                }
                m_EntryNumber += strarrayGroupRows.Count;
                pForm.AddStaticGroupHeaderToControlCollection(nStatic);
                Rectangle oBox = pGroup.m_pGbStaticGroupBox.Bounds;
                nColumnRight = Math.Max(nColumnRight, oBox.Right);
                m_oCurrentPosition.Location = new Point(oBox.Left, oBox.Bottom + 8);
            }
            m_nCountOfFormsBuilt++;
        }

        //
        // This function builds the static header control
        // Format: BarCode, IN/OUT, Text
        // Format: "BarCode.IN Text" etc.
        //
        public void BuildStaticHeader(int f_nTreeNodeNum, int f_nNumber)
        {
            this[m_currentFormBeingBuilt].AddStaticHeaderControl(f_nNumber);
        }

        //
        // This function returns the string array which contains the tree items.
        //
        public ArrayList GetTreeStringArray()
        {
            return m_strarrayTreeItemName;
        }

        [System.Runtime.CompilerServices.IndexerName("Form")]
        public FormConfigure this[int TreeNodeNum]
        {
            get { return m_rConfigureForms[TreeNodeNum] as FormConfigure; }
        }

        //
        // Get the number of tree items.
        //
        private int GetNumberOfTreeItems()
        {
            return m_NumberOfTreeItems;
        }

        //
        // This function parses the arguments and store them back to the arguments.
        //
        private void ParseColumns(ref ArrayList strarrayName, ref string f_pStrCommandName, ref string f_pStrTabName, ref string f_pStrControlName, ref string f_pStrTypeName, ref string f_pStrStaticName, ref string f_pStrProductList, ref string f_pStrGroupListName, ref string f_pStrSecured, ref string f_pStrHelpIDList)
        {
            f_pStrCommandName = strarrayName[0].ToString();
             f_pStrTabName = strarrayName[1].ToString();
             f_pStrControlName = strarrayName[2].ToString();
             f_pStrTypeName = strarrayName[3].ToString();
             f_pStrStaticName = strarrayName[4].ToString();
             f_pStrGroupListName = strarrayName[8].ToString();
             f_pStrSecured = strarrayName[9].ToString();
             f_pStrHelpIDList = strarrayName[11].ToString();
        }
        //
        // This function determines the size of a control on the form
        //
        private void DetermineSize(ref System.Drawing.Size Control, ref Device Device, int f_nIndex, ref string f_pStrCommandName, ref string f_pStrControlName, ref string f_pStrTypeName, ref string f_pStrGroupListName)
        {
            bool bBlock;
            SizeF oSizeStatic = new SizeF();
            SizeF oSizeEdit = new SizeF();
                //
            // Switch statement to determine which size a control.
            //
            if (string.Compare(f_pStrTypeName, "CHECK")==0)
            {
                this[m_currentFormBeingBuilt].DetermineControlSize(f_pStrControlName, ref Control);
            }
            else if (string.Compare(f_pStrTypeName, "RADIO1")==0 || string.Compare(f_pStrTypeName, "RADIO2")==0)
            {
                this[m_currentFormBeingBuilt].DetermineGroupBoxSize(ref Control, Device, f_pStrControlName,f_pStrCommandName, f_pStrTypeName, f_pStrGroupListName); 
            }
            else if (f_pStrTypeName=="COMMAND" || f_pStrTypeName=="MSGCMD" || f_pStrTypeName == "DEFCMD")
            {
                this[m_currentFormBeingBuilt].DetermineControlSize(f_pStrControlName, ref Control);
            }
            else if (f_pStrTypeName=="EDIT" || f_pStrTypeName == "EDIT_READONLY" || f_pStrTypeName=="BLOCK" || f_pStrTypeName == "BLOCK_STRING" )
            {
                if (f_pStrTypeName == "BLOCK" || f_pStrTypeName == "BLOCK_STRING" )
                    bBlock = true;
                else
                    bBlock = false;
               
                this[m_currentFormBeingBuilt].DetermineEditSize(f_pStrControlName,f_pStrTypeName, ref Device, f_nIndex, ref oSizeStatic, ref oSizeEdit, ref Control, bBlock);

            }
            else if (f_pStrTypeName=="COMBOBOX")
            {
                this[m_currentFormBeingBuilt].DetermineComboSize(ref Control, Device.m_ObArraySettings[f_nIndex] as DeviceSetting);
            }
        }
        //
        // Returns an empty size; no conversion is done.
        //
        private SizeF PixelsToFormUnits(ref SizeF PixelSize, int nPoints, String strFontName )
        {
            SizeF l_pSize = new SizeF();
            return l_pSize;
        }

        //
        // This function adds the a control to the current tab.
        //
        private void AddControl(int TreeNodeNum, ref Size Control, ref Device Device, int f_nIndex, int f_nStaticBoxNum, string f_pStrControlName, string f_pStrCommandName,
                                                    string f_pStrTypeName, string f_pStrStaticName, string f_pStrGroupListName, string f_pStrHelpID, string f_strTreeNodeName)
        {
            bool l_bBlock;
            DeviceSetting pSetting = Device.m_ObArraySettings[f_nIndex] as DeviceSetting;
            //
            // Switch statement to determine the type of the control.
            //
            if (f_pStrTypeName.CompareTo("CHECK")==0)
            {
                this[TreeNodeNum].AddCheckBoxControl(f_nStaticBoxNum, f_pStrControlName, f_nIndex, ref Control, pSetting, ref Device, f_pStrHelpID);
            }
            else if (f_pStrTypeName == "EDIT" || f_pStrTypeName == "EDIT_READONLY" || f_pStrTypeName == "BLOCK" || f_pStrTypeName == "BLOCK_STRING" )
            {
                if (f_pStrTypeName=="BLOCK" || f_pStrTypeName == "BLOCK_STRING" )
                    l_bBlock = true;
                else
                    l_bBlock = false;
                this[TreeNodeNum].AddEditBoxControl(f_pStrControlName, f_pStrTypeName, f_nIndex, f_nStaticBoxNum, ref Control, ref Device, l_bBlock, f_pStrHelpID, f_strTreeNodeName);
            }
            else if (string.Compare(f_pStrTypeName, "RADIO1")==0 || string.Compare(f_pStrTypeName, "RADIO2")==0)
            {

                this[TreeNodeNum].AddGroupBoxControl(TreeNodeNum, f_nStaticBoxNum, ref Control, pSetting, ref Device, f_nIndex, f_pStrControlName, f_pStrCommandName, f_pStrTypeName, f_pStrGroupListName, f_pStrHelpID);

            }
            else if (f_pStrTypeName == "COMMAND" || f_pStrTypeName == "MSGCMD" || f_pStrTypeName == "DEFCMD")
            {
                f_pStrControlName = Module.RemoveWhiteSpaces(f_pStrControlName);
                this[TreeNodeNum].AddCommandBoxControl(f_nStaticBoxNum, f_pStrTypeName, f_pStrControlName, f_nIndex, ref Control, f_pStrHelpID);
            }
            else if (f_pStrTypeName=="COMBOBOX")
            {
                this[TreeNodeNum].AddComboBoxControl(f_nStaticBoxNum, f_pStrControlName, f_nIndex, ref Control, pSetting, ref Device, f_pStrHelpID);
            }
        }
    }
}
