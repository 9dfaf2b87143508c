/*
 * Shows a checkbox list where the user picks which start-panel views are additional test views.
 * The selection is stored as a comma-separated list of control type names under
 * AdditionalTestView/TestView. The constructor reads the stored names, collects the candidate
 * views from the site, and then builds the list and checks the stored names. Stored names that are
 * not offered in the list are set aside and written back on save, so they are kept. The action
 * item starts disabled; item activation and the All and None commands enable it, and pressing it
 * saves the list before deferring to the base.
 */
namespace DRAVEVIO.Robotics.Tps.ControlPanel {
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using DRAVEVIO.Robotics;
    using DRAVEVIO.Robotics.Dcl;
    using DRAVEVIO.Robotics.GTPU.Windows.Forms;
    using DRAVEVIO.Robotics.Settings;
    using DRAVEVIO.Robotics.Tps.Controls;
    using DRAVEVIO.Robotics.Tps.Resources;
    using DRAVEVIO.Robotics.Tps.Settings;
    using DRAVEVIO.Robotics.Tps.Windows.Forms;
    using DRAVEVIO.Robotics.WinCore.TPAppFwk.Base;

    internal class TpsCtrlAdditionalTestView : FPSystemMasterDialog {
        /// <summary>
        /// Names read from the stored setting, in stored order; this can include names that do not
        /// appear in the list.
        /// </summary>
        private ArrayList _selectedViews;
        /// <summary>
        /// Candidate items are collected here before the list view exists and are added to it in
        /// InitializeComponent.
        /// </summary>
        private ArrayList _lvItems;
        /// <summary>
        /// Stays null until GetNonRABTestViews finds a stored name with no list item;
        /// SaveSettingsToFile writes these names, then clears the list and nulls the field.
        /// </summary>
        private ArrayList _nonRABTestViews;
        private DRAVEVIO.Robotics.Tps.Settings.TpsFPSystemSettings _tpsFPSystemSettings;
        private DRAVEVIO.Robotics.Tps.Windows.Forms.ListView _listView;
        private object _tafSite;

        /// <summary>
        /// Used only when there are no candidate views.
        /// </summary>
        private DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem _infoItem; //Create an Info item

        /// <summary>
        /// ReadSelectedViews and GetAvailableTestViews must run before InitializeComponent, because
        /// it fills the list from _lvItems and checks items against _selectedViews.
        /// </summary>
        public TpsCtrlAdditionalTestView(object tafSite)
        {
            try {
                this._tafSite = tafSite;

                this._tpsFPSystemSettings = new DRAVEVIO.Robotics.Tps.Settings.TpsFPSystemSettings(string.Empty);

                this._selectedViews = new ArrayList();
                this._lvItems = new ArrayList();

                this.Text = this.TpsRM.GetString("VIEWFPSYS_TXT_ADDTSTVIEWTITLE");
                this.LabelDescription.Text = this.TpsRM.GetString("VIEWFPSYS_TXT_ADDTSTVIEWLBLDESC");
                this.LabelAction.Text = this.TpsRM.GetString("VIEWFPSYS_TXT_ADDTSTVIEWLBLACTION");

                this.ActionItem.Enabled = false;

                this.ReadSelectedViews();
                this.GetAvailableTestViews();
                this.InitializeComponent();
                this.ABBinit();

                this.Name = "ConPanSysAddView";
            } catch (GeneralException ge) {
                ExceptionHelp.ReThrowException(this, "TpsCtrlAdditionalTestView", ge);
            } catch (System.Exception e) {
                ExceptionHelp.GenerateException(this, "AdditionalTestView", e);
            }
        }

        /// <summary>
        /// When candidates exist, adds them, checks the stored ones, adds the All and None menu
        /// commands, and hooks item activation. Otherwise it shows one information item with
        /// checkboxes turned off. In that mode nothing can enable the action item.
        /// </summary>
        private void InitializeComponent()
        {
            try {
                this._listView = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListView();
                this._listView.Size = new Size(this.MainPanel.Width, 230);
                this._listView.Location = new Point(0, 0);
                this._listView.View = System.Windows.Forms.View.Details;
                this._listView.ForeColor = System.Drawing.Color.Green;
                this._listView.ItemHeigth = 24;
                this._listView.Font = DRAVEVIO.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
                this._listView.ShowSelection = true;
                this._listView.ShowNumberOfItems = true;
                this._listView.CheckBoxes = true;
                this._listView.MultiSelect = true;
                this._listView.Columns.Add(this.TpsRM.GetString("VIEWFPSYS_TXT_AVAILTSTVIEWS"), this._listView.Width, System.Windows.Forms.HorizontalAlignment.Left);
                this.MainPanel.Controls.Add(this._listView);

                if (this._lvItems.Count > 0) {
                    foreach (DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem lvi in this._lvItems) {
                        this._listView.Items.Add(lvi);
                    }

                    this.CheckSelectedViews();

                    #region Prepare All and None buttons

                    DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem cmdAll = new DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem();
                    cmdAll.Text = this.TpsRM.GetString("VIEWIO_TXT_PREFCMDALL");
                    cmdAll.Click += new System.EventHandler(this._onAllClick);

                    DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem cmdNone = new DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem();
                    cmdNone.Text = this.TpsRM.GetString("VIEWIO_TXT_PREFCMDNONE");
                    cmdNone.Click += new System.EventHandler(this._onNoneClick);

                    this.Menu.MenuItems.Add(cmdAll);
                    this.Menu.MenuItems.Add(cmdNone);

                    #endregion

                    this._listView.ItemActivate += new System.EventHandler(this.OnItemClick);
                } else {
                    //nothing to show so no checkboxes in list => infolabel added.
                    this._infoItem = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(this.TpsRM.GetString("VIEWFPSYS_TXT_NOVIEWS"));
                    this._listView.Items.Add(this._infoItem);

                    this._listView.CheckBoxes = false;
                    this._listView.ShowNumberOfItems = false;
                }
            } catch (GeneralException ge) {
                ExceptionHelp.ReThrowException(this, "InitializeComponent", ge);
            } catch (System.Exception e) {
                ExceptionHelp.GenerateException(this, "InitializeComponent", e);
            }
        }

        /// <summary>
        /// Needs _listView, so it must run after InitializeComponent.
        /// </summary>
        private void ABBinit()
        {
            this._listView.Name = "ConPanSysAddViewList";
        }

        /// <summary>
        /// Writes the checked item names in list order, followed by the set-aside names. For
        /// example, with A checked, B unchecked, C checked and X set aside, the stored value is
        /// "A,C,X". A comma is added before each name once the builder is non-empty.
        /// </summary>
        private void SaveSettingsToFile()
        {
            try {
                //set new setting
                System.Text.StringBuilder tmpStr = new System.Text.StringBuilder(string.Empty);
                // With checkboxes off, only the information item is shown, so no list names are
                // written.
                if (this._listView.CheckBoxes) {
                    for (int i = 0; i < this._listView.Items.Count; i++) {
                        if (this._listView.Items[i].Checked) {
                            if (tmpStr.ToString() != string.Empty) {
                                tmpStr.Append(',');
                            }
                            tmpStr.Append(this._listView.Items[i].ItemName);
                        }
                    }
                }
                if (_nonRABTestViews != null) {
                    foreach (string testView in this._nonRABTestViews) {
                        if (tmpStr.ToString() != string.Empty) {
                            tmpStr.Append(',');
                        }
                        tmpStr.Append(testView);
                    }
                    // The set-aside names are used up once they are written.
                    this._nonRABTestViews.Clear();
                    this._nonRABTestViews = null;
                }
                // An empty string is stored when nothing is checked and nothing was set aside,
                // which clears the stored list.
                this._tpsFPSystemSettings.SetProperty("AdditionalTestView", "TestView", tmpStr.ToString());
                //Save setting to file.
                this._tpsFPSystemSettings.StoreSettings();
            } catch (GeneralException ge) {
                ExceptionHelp.ReThrowException(this, "SaveSettingsToFile", ge);
            } catch (System.Exception e) {
                ExceptionHelp.GenerateException(this, "SaveSettingsToFile", e);
            }
        }
        /// <summary>
        /// For each stored name, scans the list items for a matching ItemName, and keeps names with
        /// no match. For example, stored "A,X" with items A and B keeps X. It is reached only
        /// through CheckSelectedViews, so only when candidates exist.
        /// </summary>
        private void GetNonRABTestViews()
        {
            try {
                bool exists = false;
                if (_selectedViews != null) {
                    foreach (string selectedView in this._selectedViews) {
                        foreach (DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem lvi in this._listView.Items) {
                            // This is an exact, case-sensitive comparison, so "a" does not match
                            // "A".
                            if (selectedView == lvi.ItemName) {
                                exists = true;
                                break;
                            }
                        }
                        if (!exists) {
                            if (this._nonRABTestViews == null) {
                                this._nonRABTestViews = new ArrayList();
                            }
                            this._nonRABTestViews.Add(selectedView);
                        }
                        // Resets the flag for the next stored name; without the reset, one match
                        // would hide every later unmatched name.
                        exists = false;
                    }
                }
            } catch (GeneralException ge) {
                ExceptionHelp.ReThrowException(this, "GetNonRABTestViews", ge);
            } catch (System.Exception e) {
                ExceptionHelp.GenerateException(this, "GetNonRABTestViews", e);
            }
        }
        /// <summary>
        /// Sets each item's check from whether its ItemName is among the stored names, then
        /// collects the stored names that have no item.
        /// </summary>
        private void CheckSelectedViews()
        {
            try {
                foreach (DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem lvi in this._listView.Items) {
                    lvi.Checked = false;
                    if (this._selectedViews != null) {
                        foreach (string sel in this._selectedViews) {
                            if (lvi.ItemName == sel) {
                                lvi.Checked = true;
                                break;
                            }
                        }
                    }
                }
                this.GetNonRABTestViews();
            } catch (System.Exception e) {
                ExceptionHelp.GenerateException(this, "CheckSelectedViews", e);
            }
        }

        /// <summary>
        /// Splits the stored value on commas without trimming, so "A, B" yields "A" and " B", and "
        /// B" never matches an item. A null or empty value leaves the list empty.
        /// </summary>
        private void ReadSelectedViews()
        {
            try {
                string list = this._tpsFPSystemSettings.GetProperty("AdditionalTestView", "TestView");
                if ((list != null) && (list.Length > 0)) {
                    string[] sList = list.Split(',');
                    if (sList != null) {
                        for (int i = 0; i < sList.Length; i++) {
                            this._selectedViews.Add(sList[i]);
                        }
                    }
                }
            } catch (GeneralException ge) {
                ExceptionHelp.ReThrowException(this, "ReadSelectedViews", ge);
            } catch (System.Exception e) {
                ExceptionHelp.GenerateException(this, "ReadSelectedViews", e);
            }
        }

        /// <summary>
        /// Sets every item to the same state, then refreshes the list so the checkboxes are
        /// redrawn.
        /// </summary>
        private void _CheckItems(bool check)
        {
            try {
                foreach (DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem lvi in this._listView.Items) {
                    lvi.Checked = check;
                }

                this._listView.Refresh();
            } catch (System.Exception e) {
                ExceptionHelp.GenerateException(this, "_CheckItems", e);
            }
        }

        /// <summary>
        /// Casts the site to the control-info interface, so _tafSite must implement it. A null site
        /// makes the call throw, and that exception is caught below. Only start panels whose
        /// assembly name starts with "TpsView" and ends with ".gtpu.dll" are offered. Each item
        /// shows the description and keeps the control type in ItemName, which is the value that
        /// gets saved.
        /// </summary>
        private void GetAvailableTestViews()
        {
            try {
                DRAVEVIO.Robotics.WinCore.TPAppFwk.Base.ITafTPAppControlInfoSite CtrlInfoSite = (DRAVEVIO.Robotics.WinCore.TPAppFwk.Base.ITafTPAppControlInfoSite)this._tafSite;
                TacStartPanelInfos startPanelInfos;
                CtrlInfoSite.GetStartPanelTypes(out startPanelInfos);
                if (startPanelInfos != null) {
                    foreach (DRAVEVIO.Robotics.WinCore.TPAppFwk.Base.TacStartPanelInfo spi in startPanelInfos) {
                        if ((spi.AssemblyName.EndsWith(".gtpu.dll")) && (spi.AssemblyName.StartsWith("TpsView"))) {
                            DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(spi.ItemDescription);
                            lvi.Text = spi.ItemDescription;
                            lvi.ItemName = spi.ControlType;
                            this._lvItems.Add(lvi); //Add all items in tmp list to be added to viewlist later
                        }
                    }
                }
            } catch (GeneralException ge) {
                ExceptionHelp.ReThrowException(this, "GetAvailableTestViews", ge);
            } catch (System.Exception e) {
                ExceptionHelp.GenerateException(this, "GetAvailableTestViews", e);
            }
        }

        protected override void ActionItem_Click(object sender, System.EventArgs e)
        {
            try {
                // Saves before the base handling runs, so the settings are written first.
                this.SaveSettingsToFile();
                base.ActionItem_Click(sender, e);
            } catch (GeneralException ge) {
                ExceptionHelp.ReThrowException(this, "ActionItem_Click", ge);
            } catch (System.Exception ex) {
                ExceptionHelp.HandleException(this, "ActionItem_Click", ex);
            }
        }

        /// <summary>
        /// Clears the selection right after activation. Any activation counts as a change and
        /// enables the action item.
        /// </summary>
        private void OnItemClick(object sender, System.EventArgs e)
        {
            try {
                DRAVEVIO.Robotics.Tps.Windows.Forms.ListView lv = sender as DRAVEVIO.Robotics.Tps.Windows.Forms.ListView;
                if (lv != null) {
                    if (lv.SelectedItem != null) {
                        lv.SelectedItem.Selected = false;
                    }
                }
                this.ActionItem.Enabled = true;
            } catch (System.Exception ex) {
                ExceptionHelp.HandleException(this, "OnItemClick", ex);
            }
        }

        /// <summary>
        /// Checks every item and enables the action item.
        /// </summary>
        private void _onAllClick(object sender, EventArgs ce)
        {
            try {
                this._CheckItems(true);
                this.ActionItem.Enabled = true;
            } catch (System.Exception e) {
                ExceptionHelp.HandleException(this, "_onAllClick", e);
            }
        }

        /// <summary>
        /// Unchecks every item and enables the action item.
        /// </summary>
        private void _onNoneClick(object sender, EventArgs ce)
        {
            try {
                this._CheckItems(false);
                this.ActionItem.Enabled = true;
            } catch (System.Exception e) {
                ExceptionHelp.HandleException(this, "_onNoneClick", e);
            }
        }
        /// <summary>
        /// The IsDisposed guard also skips base.Dispose, so a second call does nothing. The items
        /// are cleared before the list view is disposed, and the fields are nulled so later access
        /// fails visibly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try {
                if (!base.IsDisposed) {
                    if (disposing) {
                        if (this._tpsFPSystemSettings != null) {
                            this._tpsFPSystemSettings = null;
                        }
                        if (this._selectedViews != null) {
                            this._selectedViews.Clear();
                            this._selectedViews = null;
                        }
                        if (this._lvItems != null) {
                            this._lvItems.Clear();
                            this._lvItems = null;
                        }
                        if (this._listView != null) {
                            this._listView.Items.Clear();
                            this._listView.Dispose();
                            this._listView = null;
                        }
                        if (this._infoItem != null) {
                            this._infoItem = null;
                        }
                    }
                    base.Dispose(disposing);
                }
            } catch (System.Exception e) {
                ExceptionHelp.GenerateException(this, "Dispose", e);
            }
        }
    }
}
