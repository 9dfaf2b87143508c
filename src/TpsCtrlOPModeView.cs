/*
 * Lets the user choose, for each of the three modes offered in the combo box, which view type to
 * load, and saves those choices in the system settings file. At construction, InitControls fills
 * the combo box and reads the stored type for each mode. It also turns the start panel infos
 * supplied through the site into ListViewItems held in _lvItems. Choosing a mode in the combo box
 * shows that mode's current choice. The "..." button opens TpsCtrlOpModeList over _lvItems, and
 * the clear button blanks the current mode's choice. Picks stay in one field per mode until OK,
 * when SaveSettingsToXMLFile writes every mode that has one and stores the file once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Resources;
using DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime;
using DRAVEVIO.Robotics.WinCore.TPAppFwk.Base;
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Dcl.FileSystem;
using DRAVEVIO.Robotics.Tps;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.Tps.Settings;

namespace DRAVEVIO.Robotics.Tps.ControlPanel
{
    internal class TpsCtrlOPModeView : DRAVEVIO.Robotics.Tps.Controls.FPSystemMasterDialog
    {
        #region Constructors

        public TpsCtrlOPModeView(object tafSite)
        {
            try
            {
                // _tafSite stays an untyped object and is cast to ITafTPAppControlInfoSite only
                // inside InitControls.
                _tafSite = tafSite;
                _tpsFPSystemSettings = new TpsFPSystemSettings(string.Empty);
                // The settings object and the item list must exist before InitControls, which
                // reads one and fills the other. InitializeComponent must also run before
                // InitControls, which writes to the combo box and text box that
                // InitializeComponent creates.
                _lvItems = new ArrayList();
                InitializeComponent();
                InitControls();
                ABBinit();
                Name = "ConPanSysOPM";
            }
            catch (GeneralException gE)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "TpsCtrlOPModeView", gE);
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "TpsCtrlOPModeView", ex);
            }
        }

        #endregion

        #region Private methods and Event Handlers

        /// <summary>
        /// These are the settings section names, one per mode; each section holds "type", and
        /// SaveSettingsToXMLFile also writes "text" and "dll" into it.
        /// </summary>
        private const string VIEWINAUTO = "ViewInAuto";
        private const string VIEWINMANUAL = "ViewInManual";
        private const string VIEWINMANFULL = "ViewInManFull";

        /// <summary>
        /// Initialize the controls
        /// </summary>
        private void InitControls()
        {
            try
            {

                // Items are added in the same order as the COMBOCHOICE members, so SelectedIndex
                // 0, 1 and 2 map to AUTO, MANUAL and MANUALFULL throughout this class.
                _modeComboBox.Items.Add(TpsRM.GetString("PARAM_TXT_VIEWINAUTO"));
                _modeComboBox.Items.Add(TpsRM.GetString("PARAM_TXT_VIEWINMANUAL"));
                _modeComboBox.Items.Add(TpsRM.GetString("PARAM_TXT_VIEWINMANFULL"));

                // _lvItems is still empty at this point, so any selection-change handling
                // triggered here can only show the none text.
                _modeComboBox.SelectedIndex = 0;

                // These are the stored type names for each mode; only _autoType sets the initial
                // text, which matches the Auto entry selected above.
                _autoType = _tpsFPSystemSettings.GetProperty(VIEWINAUTO, "type");
                _manualType = _tpsFPSystemSettings.GetProperty(VIEWINMANUAL, "type");
                _manFullType = _tpsFPSystemSettings.GetProperty(VIEWINMANFULL, "type");

                if (_autoType != null)
                {

                    // An empty stored type means no view for Auto and shows the none text; a null
                    // result is turned into string.Empty below, so later comparisons against
                    // string.Empty treat both cases the same.
                    if (_autoType == string.Empty)
                    {
                        _txtBoxDllToLoad.Text = TpsRM.GetString("VIEWFPSYS_TXT_OPMODENONE");
                    }
                }
                else
                {
                    _autoType = string.Empty;
                    _txtBoxDllToLoad.Text = TpsRM.GetString("VIEWFPSYS_TXT_OPMODENONE");
                }

                // If the site is not of this type, the cast throws and the generic catch below
                // handles it.
                ITafTPAppControlInfoSite site = (ITafTPAppControlInfoSite)_tafSite;

                TacStartPanelInfos startPanelTypes;
                site.GetStartPanelTypes(out startPanelTypes);

                if (startPanelTypes != null)
                {
                    //Add the custom entry
                    foreach (TacStartPanelInfo type in startPanelTypes)
                    {
                        // Each start panel info becomes one list item. Text holds the description
                        // shown to the user, ItemName holds the control type used for matching and
                        // saving, and Tag holds the assembly name that is saved as "dll".
                        DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem();
                        lvi.Text = type.ItemDescription;
                        lvi.ItemName = type.ControlType;
                        lvi.Tag = type.AssemblyName;
                        _lvItems.Add(lvi);
                    }
                    //Mark the chosen entry
                    if (_autoType != string.Empty)
                    {
                        // The loop does not stop at the first hit, so when several entries share
                        // the stored control type, the last one's description is shown. With no
                        // match, the text box stays as it was.
                        foreach (TacStartPanelInfo type in startPanelTypes)
                        {
                            if (type.ControlType == _autoType)
                            {
                                _txtBoxDllToLoad.Text = type.ItemDescription;
                            }
                        }
                    }
                }
            }
            catch (GeneralException gE)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "InitControls", gE);
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "InitControls", ex);
            }
        }

        private void ABBinit()
        {
            _modeComboBox.Name = "ConPanSysOPMViewInCbox";
            _btnDllToLoad.Name = "ConPanSysOPMDllToLoadBtn";
            _btnNone.Name = "ConPanSysOPMClearViewBtn";
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Disposes the controls this class created and empties _lvItems; the list
                    // items themselves are only removed from the list, not disposed.
                    if (_lblComboBox != null)
                    {
                        _lblComboBox.Dispose();
                        _lblComboBox = null;
                    }

                    if (_modeComboBox != null)
                    {
                        _modeComboBox.Dispose();
                        _modeComboBox = null;
                    }

                    if (_lvItems != null)
                    {
                        _lvItems.Clear();
                        _lvItems = null;
                    }

                    if (_selectedToSave != null)
                    {
                        _selectedToSave.Dispose();
                        _selectedToSave = null;
                    }

                    if (_lblDllToLoad != null)
                    {
                        _lblDllToLoad.Dispose();
                        _lblDllToLoad = null;
                    }

                    if (_txtBoxDllToLoad != null)
                    {
                        _txtBoxDllToLoad.Dispose();
                        _txtBoxDllToLoad = null;
                    }

                    if (_btnDllToLoad != null)
                    {
                        _btnDllToLoad.Dispose();
                        _btnDllToLoad = null;
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "Dispose", ex);
            }
        }

        /// <summary>
        /// Saves the last Action Property to XML
        /// </summary>
        private void SaveSettingsToXMLFile()
        {
            try
            {
                // Tracks whether any mode has a choice, so StoreSettings runs once for all changes
                // and not at all when the user made none.
                bool changed = false;

                // A null field means the mode was not touched in this session, so its stored
                // section is left alone. A field cleared by BtnNone_Click is non-null and holds
                // empty strings, so its section is overwritten with empty "dll" and "type".
                if (_autoTypeSelected != null)
                {
                    _tpsFPSystemSettings.SetProperty(VIEWINAUTO, "text", VIEWINAUTO);
                    // Tag holds the assembly name from the start panel info, or string.Empty after
                    // a clear, so ToString yields either that name or an empty string.
                    _tpsFPSystemSettings.SetProperty(VIEWINAUTO, "dll", _autoTypeSelected.Tag.ToString());
                    _tpsFPSystemSettings.SetProperty(VIEWINAUTO, "type", _autoTypeSelected.ItemName);
                    changed = true;
                }
                if (_manualTypeSelected != null)
                {
                    _tpsFPSystemSettings.SetProperty(VIEWINMANUAL, "text", VIEWINMANUAL);
                    _tpsFPSystemSettings.SetProperty(VIEWINMANUAL, "dll", _manualTypeSelected.Tag.ToString());
                    _tpsFPSystemSettings.SetProperty(VIEWINMANUAL, "type", _manualTypeSelected.ItemName);
                    changed = true;
                }
                if (_manFullTypeSelected != null)
                {
                    _tpsFPSystemSettings.SetProperty(VIEWINMANFULL, "text", VIEWINMANFULL);
                    _tpsFPSystemSettings.SetProperty(VIEWINMANFULL, "dll", _manFullTypeSelected.Tag.ToString());
                    _tpsFPSystemSettings.SetProperty(VIEWINMANFULL, "type", _manFullTypeSelected.ItemName);
                    changed = true;
                }

                if (changed)
                {
                    _tpsFPSystemSettings.StoreSettings();
                }
            }
            catch (GeneralException gE)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "SaveSettingsToXMLFile", gE);
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "SaveSettingsToXMLFile", ex);
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            try
            {
                int left = 40;
                Text = TpsRM.GetString("VIEWFPSYS_TXT_VIEWONOPMODECHANGETITLE");
                LabelDescription.Text = TpsRM.GetString("VIEWFPSYS_TXT_VIEWONOPMODECHANGEDESC");
                LabelAction.Text = TpsRM.GetString("VIEWFPSYS_TXT_VIEWONOPMODECHANGEACTION");
                this._lblComboBox = new System.Windows.Forms.Label();
                _lblComboBox.Font = TpsFont.Font10b;
                _lblComboBox.Location = new System.Drawing.Point(left, 30);
                _lblComboBox.Size = new System.Drawing.Size(420, 24);
                _lblComboBox.Text = TpsRM.GetString("VIEWFPSYS_TXT_OPMODE");
                MainPanel.Controls.Add(_lblComboBox);
                _modeComboBox = new DRAVEVIO.Robotics.Tps.Windows.Forms.ComboBox();
                _modeComboBox.Font = TpsFont.Font13;
                _modeComboBox.Location = new System.Drawing.Point(left, _lblComboBox.Bottom);
                _modeComboBox.Size = new System.Drawing.Size(420, 27);
                _modeComboBox.SelectedIndexChanged += new EventHandler(OnCombo_SelectedIndexChanged);
                MainPanel.Controls.Add(_modeComboBox);

                _lblDllToLoad = new System.Windows.Forms.Label();
                _lblDllToLoad.Font = TpsFont.Font10b;
                _lblDllToLoad.Location = new System.Drawing.Point(left, _modeComboBox.Bottom + 25);
                _lblDllToLoad.Size = new System.Drawing.Size(420, 24);
                _lblDllToLoad.Text = TpsRM.GetString("VIEWFPSYS_TXT_LOADDLL");
                MainPanel.Controls.Add(_lblDllToLoad);

                _txtBoxDllToLoad = new System.Windows.Forms.TextBox();
                _txtBoxDllToLoad.Font = TpsFont.Font12;
                _txtBoxDllToLoad.Size = new System.Drawing.Size(340, 24);
                _txtBoxDllToLoad.Location = new Point(left, _lblDllToLoad.Bottom);
                MainPanel.Controls.Add(_txtBoxDllToLoad);

                //create button
                _btnDllToLoad = new DRAVEVIO.Robotics.Tps.Windows.Forms.Button();
                _btnDllToLoad.Size = new System.Drawing.Size(80, _txtBoxDllToLoad.Height);
                _btnDllToLoad.Location = new Point(_txtBoxDllToLoad.Right, _txtBoxDllToLoad.Location.Y);
                _btnDllToLoad.Text = "...";
                _btnDllToLoad.Font = TpsFont.Font14b;
                _btnDllToLoad.Click += new System.EventHandler(this.BtnDllToLoad_Click);
                MainPanel.Controls.Add(_btnDllToLoad);

                _btnNone = new DRAVEVIO.Robotics.Tps.Windows.Forms.Button();
                _btnNone.Size = new System.Drawing.Size(130, _txtBoxDllToLoad.Height);
                _btnNone.Location = new Point(_btnDllToLoad.Right + 6, _txtBoxDllToLoad.Location.Y);
                _btnNone.Text = TpsRM.GetString("VIEWFPSYS_TXT_OPMODECLEARBTN");
                _btnNone.Font = DRAVEVIO.Robotics.Tps.Windows.Forms.TpsFont.Font14;
                _btnNone.Click += new System.EventHandler(this.BtnNone_Click);
                MainPanel.Controls.Add(_btnNone);
                ActionItem.Enabled = false;
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "InitializeComponent", ex);
            }
        }

        private void BtnNone_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clearing targets the mode selected in the combo box: its field is created if
                // missing and then blanked. SaveSettingsToXMLFile then writes empty values for
                // that mode, and OnCombo_SelectedIndexChanged shows the none text for it.
                _txtBoxDllToLoad.Text = TpsRM.GetString("VIEWFPSYS_TXT_OPMODENONE");
                ActionItem.Enabled = true;
                DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem lvi = null;

                if (_modeComboBox.SelectedIndex == (int)COMBOCHOICE.AUTO)
                {
                    if (_autoTypeSelected == null)
                    {
                        _autoTypeSelected = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem();
                    }
                    lvi = _autoTypeSelected;
                }
                else if (_modeComboBox.SelectedIndex == (int)COMBOCHOICE.MANUAL)
                {
                    if (_manualTypeSelected == null)
                    {
                        _manualTypeSelected = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem();
                    }
                    lvi = _manualTypeSelected;

                }
                else if (_modeComboBox.SelectedIndex == (int)COMBOCHOICE.MANUALFULL)
                {
                    if (_manFullTypeSelected == null)
                    {
                        _manFullTypeSelected = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem();
                    }
                    lvi = _manFullTypeSelected;
                }
                // The three properties are blanked in place on the existing object rather than by
                // assigning a new item to the field.
                lvi.Text = string.Empty;
                lvi.ItemName = string.Empty;
                lvi.Tag = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "BtnNone_Click", ex);
            }
        }

        private void BtnDllToLoad_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The list dialog gets the current mode index and the shared _lvItems; its result
                // is picked up in OnListDialog_Closed.
                _listDialog = new DRAVEVIO.Robotics.Tps.Controls.TpsCtrlOpModeList(_modeComboBox.SelectedIndex, _lvItems);
                _listDialog.Closed += new EventHandler(OnListDialog_Closed);
                _listDialog.ShowMe(this);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "BtnDllToLoad_Click", ex);
            }

        }

        private void OnListDialog_Closed(object sender, System.EventArgs e)
        {
            try
            {
                DRAVEVIO.Robotics.Tps.Controls.TpsCtrlOpModeList listDialog = sender as DRAVEVIO.Robotics.Tps.Controls.TpsCtrlOpModeList;

                // Only an OK result changes anything; for any other result the per-mode fields,
                // the text box and the OK state stay as they were.
                if (listDialog.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    _selectedToSave = listDialog.SelectedItem;

                    // The chosen item goes into the field of whichever mode is selected when the
                    // dialog closes, and OK is enabled so that the choice can be saved.
                    if (_modeComboBox.SelectedIndex == (int)COMBOCHOICE.AUTO)
                    {
                        _autoTypeSelected = _selectedToSave;
                    }
                    else if (_modeComboBox.SelectedIndex == (int)COMBOCHOICE.MANUAL)
                    {
                        _manualTypeSelected = _selectedToSave;
                    }
                    else if (_modeComboBox.SelectedIndex == (int)COMBOCHOICE.MANUALFULL)
                    {
                        _manFullTypeSelected = _selectedToSave;
                    }

                    _txtBoxDllToLoad.Text = _selectedToSave.Text;
                    ActionItem.Enabled = true;
                }
                // Unsubscribing and disposing happen for every result, and each "..." click
                // creates a fresh dialog.
                listDialog.Closed -= new EventHandler(OnListDialog_Closed);
                listDialog.Dispose();
                listDialog = null;
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "OnListDialog_Closed", ex);
            }
        }

        private void OnCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                bool found = false;
                string currentSelected = string.Empty;
                DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem currentItem = null;
                string currentType = string.Empty;

                // With no start panel items there is nothing to match against, so found stays
                // false and the none text is shown.
                if (_lvItems.Count > 0)
                {
                    if (_modeComboBox.SelectedIndex == (int)COMBOCHOICE.AUTO)
                    {
                        // Find the last saved index
                        currentItem = _autoTypeSelected;
                        currentType = _autoType;
                    }
                    else if (_modeComboBox.SelectedIndex == (int)COMBOCHOICE.MANUAL)
                    {
                        // Find the last saved index
                        currentItem = _manualTypeSelected;
                        currentType = _manualType;
                    }
                    else if (_modeComboBox.SelectedIndex == (int)COMBOCHOICE.MANUALFULL)
                    {
                        // Find the last saved index
                        currentItem = _manFullTypeSelected;
                        currentType = _manFullType;
                    }

                    // A choice made or cleared in this session takes precedence over the type read
                    // from the settings file. For example, for Manual with _manualTypeSelected
                    // null and _manualType "PanelA", the loop looks for an item whose ItemName is
                    // "PanelA" and shows its Text; if no such item exists, the none text appears.
                    if (currentItem != null)
                    {
                        currentSelected = currentItem.ItemName;
                    }
                    else if (currentType != string.Empty)
                    {
                        currentSelected = currentType;
                    }

                    //Find the corresponding string to be displayed
                    if (currentSelected != string.Empty)
                    {
                        // The first item whose ItemName matches is used, and the search stops
                        // there.
                        foreach (DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem variableItem in _lvItems)
                        {
                            if (variableItem.ItemName == currentSelected)
                            {
                                _txtBoxDllToLoad.Text = variableItem.Text;
                                found = true;
                                break;
                            }
                        }
                    }
                }

                //Show NONE!
                if (!found)
                {
                    _txtBoxDllToLoad.Text = TpsRM.GetString("VIEWFPSYS_TXT_OPMODENONE");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "OnCombo_SelectedIndexChanged", ex);
            }

        }

        #endregion Windows Form Designer generated code
        #endregion Private methods and Event Handlers
        #region Overriden event handlers

        protected override void ActionItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveSettingsToXMLFile();
                // The base OK handling runs only after SaveSettingsToXMLFile returns; an exception
                // that escapes it goes to HandleException and skips the base call.
                base.ActionItem_Click(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "ActionItem_Click", ex);
            }
        }
        #endregion
        /// <summary>
        /// The member order matches the order in which items are added to _modeComboBox in
        /// InitControls, so casting a member to int gives its combo index.
        /// </summary>
        private enum COMBOCHOICE { AUTO, MANUAL, MANUALFULL };
        private object _tafSite;
        private System.Windows.Forms.Label _lblComboBox;
        private DRAVEVIO.Robotics.Tps.Windows.Forms.ComboBox _modeComboBox;
        private System.Windows.Forms.Label _lblDllToLoad;
        private System.Windows.Forms.TextBox _txtBoxDllToLoad;
        private DRAVEVIO.Robotics.Tps.Windows.Forms.Button _btnDllToLoad;
        private DRAVEVIO.Robotics.Tps.Windows.Forms.Button _btnNone;
        /// <summary>
        /// Start panel items are built once in InitControls and passed to every list dialog.
        /// </summary>
        private ArrayList _lvItems;
        private DRAVEVIO.Robotics.Tps.Controls.TpsCtrlOpModeList _listDialog;
        /// <summary>
        /// Holds the last item returned by the list dialog with OK; the same reference is also
        /// stored in the field of the mode chosen at that time.
        /// </summary>
        private DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem _selectedToSave;
        /// <summary>
        /// Per-mode choices made in this session; null means unchanged, and when set they take
        /// precedence over the stored types below.
        /// </summary>
        private DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem _autoTypeSelected;
        private DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem _manualTypeSelected;
        private DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem _manFullTypeSelected;
        private TpsFPSystemSettings _tpsFPSystemSettings;
        /// <summary>
        /// Types read from the settings at construction; they are not refreshed after saving.
        /// </summary>
        private string _autoType;
        private string _manualType;
        private string _manFullType;
    }
}
