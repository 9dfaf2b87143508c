/*
 * Shows a control-panel dialog that lists system setting entries and opens the matching settings
 * view when an entry is activated. The constructor fills the list, and each entry's Tag holds an
 * FPSystemMenuTypes value that the activation handler switches on. Each view is created on first
 * use and shown on the nearest ancestor control that is at least 639x390. Four views subscribe a
 * Closed handler that unhooks, disposes and nulls them, so the next activation builds a new one;
 * the other five stay cached until Dispose. _tafSite is null until Install runs, and three of the
 * views receive it in their constructors.
 */
namespace DRAVEVIO.Robotics.Tps.ControlPanel {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DRAVEVIO.Robotics.Dcl;
    using DRAVEVIO.Robotics.Settings;
    using DRAVEVIO.Robotics.Tps.Controls;
    using DRAVEVIO.Robotics.Tps.Resources;
    using DRAVEVIO.Robotics.Tps.Settings;
    using DRAVEVIO.Robotics.Tps.Windows.Forms;
    using DRAVEVIO.Robotics.Taf.Base;


    /// <summary>
    /// Registers the panel with resource keys for its caption and comment, the assembly and full
    /// type name to load, and its 32-pixel image.
    /// </summary>
    [TacAttribute(TacContainerType.InfobarAndDialogue),
    TacControlPanelInfo("VIEWFPSYS_TXT_CONTROL", "VIEWFPSYS_TXT_COMMENT",
        "TpsControlPanelFPSystem.dll",
        "DRAVEVIO.Robotics.Tps.ControlPanel.TpsControlPanelFPSystem",
        ImagePath = "tpu-FPSystem32.png")]
    public class TpsControlPanelFPSystem : GTPUMasterDialog_Input1, ITacSetup {
        /// <summary>
        /// Must be created before InitializeComponent, which reads its captions and icon from this
        /// manager.
        /// </summary>
        private TpsResourceManager _tpsRM;
        private DRAVEVIO.Robotics.Tps.Windows.Forms.ListView propertyListview;
        /// <summary>
        /// The view fields stay null until their entry is first activated.
        /// </summary>
        private TpsCtrlOPModeView _OpModeChange;
        private TpsCtrlUASViewLevel _UASView;
        private TpsCtrlBackground _BackgroundView;
        private TpsCtrlException _ExceptionView;
        private TpsCtrlPositionNamingRules _PosNamingRules;
        private TpsCtrlDefaultPath _DefPathView;
        private TpsCtrlAdditionalTestView _AdditionalTestView;
        private TpsCtrlTaskPanelSettings _TaskPanelSettings;
        private TpsCtrlModPosSettings _modPosSettings;
        /// <summary>
        /// Site object stored by Install and handed to the op-mode, background and additional-test
        /// views when they are constructed.
        /// </summary>
        private object _tafSite;
        #region FPSystemMenuTypes
        /// <summary>
        /// The values are stored boxed in ListViewItem.Tag and cast back in
        /// propertyListview_ItemActivate; PrettyPrint never gets a list entry, and its case does
        /// nothing.
        /// </summary>
        private enum FPSystemMenuTypes {
            ViewOnOPModeChange = 0,
            PrettyPrint = 1,
            UASViewLevel = 2,
            DisplayBackground = 3,
            ExceptionStrategySelection = 4,
            PosNamingRules = 5,
            DefaultPath = 6,
            AdditionalTestView = 7,
            TaskPanelSettings = 8,
            ModPosSettings = 9
        }
        #endregion

        public TpsControlPanelFPSystem()
        {
            try
            {
                this._tpsRM = new TpsResourceManager();
                // InitializeComponent creates propertyListview, so it must run before
                // _initPropertyListview fills it and ABBinit names it.
                this.InitializeComponent();
                this.LabelDescription.Text = this._tpsRM.GetString("VIEWFPSYS_TXT_TITLE");
                // The item and item-type labels are blanked because nothing is selected yet.
                this.LabelItem.Text = string.Empty;
                this.LabelItemType.Text = string.Empty;
                this.LabelAction.Text = this._tpsRM.GetString("VIEWFPSYS_TXT_PROPINSTR");
                this._initPropertyListview();
                this.ABBinit();
                this.Name = "ConPanSys";
            }
            catch (GeneralException ge)
            {
                // The project's GeneralException goes through ReThrowException, while any other
                // exception is handed to GenerateException.
                ExceptionHelp.ReThrowException(this, "TpsControlPanelFPSystem", ge);
            }
            catch (System.Exception e)
            {
                ExceptionHelp.GenerateException(this, "TpsControlPanelFPSystem", e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!IsDisposed && disposing)
                {
                    // These five are the views with no Closed handler, so they stay cached and are
                    // released here; the other four dispose themselves when closed. Views never
                    // opened are still null and are skipped.
                    foreach (Control view in new Control[] { this._UASView, this._BackgroundView, this._ExceptionView, this._PosNamingRules, this._TaskPanelSettings })
                    {
                        if (view != null)
                        {
                            view.Dispose();
                        }
                    }
                }

                // Runs whether or not disposing is true, so the base class can release its own
                // resources in both cases.
                base.Dispose(disposing);
            }
            catch (GeneralException ge)
            {
                ExceptionHelp.ReThrowException(this, "Dispose", ge);
            }
            catch (System.Exception e)
            {
                ExceptionHelp.GenerateException(this, "Dispose", e);
            }
        }

        /// <summary>
        /// Builds a 639x390 dialog with a single 640-wide column. _getParentControl uses the same
        /// 639x390 threshold when it picks a host for the sub-views.
        /// </summary>
        private void InitializeComponent()
        {
            this.CancelItemEnabled = true;
            this.CancelItem.Text = this._tpsRM.GetString("COMMON_TXT_CLOSE");
            this.Size = new System.Drawing.Size(639, 390);
            Menu = new DRAVEVIO.Robotics.Tps.Windows.Forms.MainMenu();
            this.Icon = this._tpsRM.GetImage("tpu-FPSystem16.png");

            this.propertyListview = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListView();
            this.propertyListview.View = System.Windows.Forms.View.Details;
            this.propertyListview.ShowSelection = true;
            this.propertyListview.Scrollable = true;
            this.propertyListview.ShowNumberOfItems = true;
            this.propertyListview.Size = this.MainPanel.Size;
            this.propertyListview.ItemActivate += new System.EventHandler(propertyListview_ItemActivate);
            DRAVEVIO.Robotics.Tps.Windows.Forms.ColumnHeader cl = new DRAVEVIO.Robotics.Tps.Windows.Forms.ColumnHeader();
            cl.Width = 640;
            cl.Text = this._tpsRM.GetString("VIEWFPSYS_TXT_PROP");
            propertyListview.Columns.Add(cl);
            this.MainPanel.Controls.Add(this.propertyListview);
        }

        /// <summary>
        /// Needs propertyListview to exist, so it must run after InitializeComponent.
        /// </summary>
        private void ABBinit()
        {
            this.propertyListview.Name = "ConPanSysLV";
        }

        /// <summary>
        /// Adds eight fixed entries in display order, which differs from the enum order. A ninth
        /// Exception Strategy entry with a literal caption is added only when the setting is
        /// present and equal to "YES".
        /// </summary>
        private void _initPropertyListview()
        {
            try
            {
                DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(this._tpsRM.GetString("VIEWFPSYS_TXT_VIEWONOPMODECHANGE"));
                lvi.Tag = FPSystemMenuTypes.ViewOnOPModeChange;
                this.propertyListview.Items.Add(lvi);

                lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(this._tpsRM.GetString("VIEWFPSYS_TXT_UASVIEWLEVEL"));
                lvi.Tag = FPSystemMenuTypes.UASViewLevel;
                this.propertyListview.Items.Add(lvi);

                lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(this._tpsRM.GetString("VIEWFPSYS_TXT_DEFAULTPATH"));
                lvi.Tag = FPSystemMenuTypes.DefaultPath;
                this.propertyListview.Items.Add(lvi);

                lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(this._tpsRM.GetString("VIEWFPSYS_TXT_POSNAMERULE"));
                lvi.Tag = FPSystemMenuTypes.PosNamingRules;
                this.propertyListview.Items.Add(lvi);

                lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(this._tpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND"));
                lvi.Tag = FPSystemMenuTypes.DisplayBackground;
                this.propertyListview.Items.Add(lvi);

                lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(this._tpsRM.GetString("VIEWFPSYS_TXT_ADDTESTVIEW"));
                lvi.Tag = FPSystemMenuTypes.AdditionalTestView;
                this.propertyListview.Items.Add(lvi);

                lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(this._tpsRM.GetString("VIEWFPSYS_TXT_ADDTASKVIEW"));
                lvi.Tag = FPSystemMenuTypes.TaskPanelSettings;
                this.propertyListview.Items.Add(lvi);

                lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem(this._tpsRM.GetString("VIEWFPSYS_TXT_MODPOSVIEW"));
                lvi.Tag = FPSystemMenuTypes.ModPosSettings;
                this.propertyListview.Items.Add(lvi);

                // Reads the FP system settings with an empty string argument, the same way
                // TpsCtrlAdditionalTestView does.
                TpsFPSystemSettings fPSystemSettings = new DRAVEVIO.Robotics.Tps.Settings.TpsFPSystemSettings(string.Empty);
                String value = fPSystemSettings.GetProperty("ExceptionHandling", "EnableGUI");
                // A missing value (null) or any value other than exactly "YES", such as "yes" or
                // "NO", leaves the Exception Strategy entry out.
                if (value != null)
                {
                    if (value == "YES")
                    {
                        //ExceptionStrategy
                        lvi = new DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem("Exception Strategy");
                        lvi.Tag = FPSystemMenuTypes.ExceptionStrategySelection;
                        this.propertyListview.Items.Add(lvi);
                    }
                }
            }
            catch (GeneralException ge)
            {
                ExceptionHelp.ReThrowException(this, "_initPropertyListview", ge);
            }
            catch (System.Exception e)
            {
                ExceptionHelp.GenerateException(this, "_initPropertyListview", e);
            }
        }

        protected override void ActionItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only defers to the base; any failure there is passed to HandleException and does
                // not propagate out of the click.
                base.ActionItem_Click(sender, e);
            }
            catch (System.Exception ex)
            {
                ExceptionHelp.HandleException(this, "ActionItem_Click", ex);
            }
        }

        /// <summary>
        /// Opens the settings view for the activated entry. The cast of Tag works because every
        /// item added in _initPropertyListview carries an FPSystemMenuTypes value.
        /// </summary>
        private void propertyListview_ItemActivate(object sender, System.EventArgs e)
        {
            try
            {
                DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem item = propertyListview.SelectedItem;
                if (item != null)
                {
                    switch ((FPSystemMenuTypes)item.Tag)
                    {
                        case FPSystemMenuTypes.PrettyPrint:
                            break;
                        case FPSystemMenuTypes.ViewOnOPModeChange:
                            if (this._OpModeChange == null)
                            {
                                this._OpModeChange = new TpsCtrlOPModeView(this._tafSite);
                            }
                            // OnOpModeChange_Closed disposes the view and sets the field back to
                            // null, so the next activation after a close constructs a fresh
                            // instance.
                            this._OpModeChange.Closed += new EventHandler(this.OnOpModeChange_Closed);
                            this._OpModeChange.ShowMe(this._getParentControl());
                            break;
                        case FPSystemMenuTypes.UASViewLevel:
                            if (this._UASView == null)
                            {
                                this._UASView = new TpsCtrlUASViewLevel();
                            }
                            // This view is kept after it closes and is shown again on later
                            // activations; it is disposed only in Dispose.
                            this._UASView.ShowMe(this._getParentControl());
                            break;
                        case FPSystemMenuTypes.DefaultPath:
                            if (this._DefPathView == null)
                            {
                                this._DefPathView = new TpsCtrlDefaultPath();
                            }
                            // Same pattern as the op-mode view: OnDefPathView_Closed disposes the
                            // view and clears the field.
                            this._DefPathView.Closed += new EventHandler(this.OnDefPathView_Closed);
                            this._DefPathView.ShowMe(this._getParentControl());
                            break;
                        case FPSystemMenuTypes.PosNamingRules:
                            if (this._PosNamingRules == null)
                            {
                                this._PosNamingRules = new TpsCtrlPositionNamingRules();
                            }
                            this._PosNamingRules.ShowMe(this._getParentControl());
                            break;

                        case FPSystemMenuTypes.DisplayBackground:
                            if (this._BackgroundView == null)
                            {
                                // Uses _tafSite, which is null if Install has not run yet.
                                this._BackgroundView = new TpsCtrlBackground(this._tafSite);
                            }
                            this._BackgroundView.ShowMe(this._getParentControl());
                            break;

                        case FPSystemMenuTypes.ExceptionStrategySelection:
                            if (this._ExceptionView == null)
                            {
                                this._ExceptionView = new TpsCtrlException();
                            }
                            this._ExceptionView.ShowMe(this._getParentControl());
                            break;

                        case FPSystemMenuTypes.AdditionalTestView:
                            if (this._AdditionalTestView == null)
                            {
                                this._AdditionalTestView = new TpsCtrlAdditionalTestView(this._tafSite);
                            }
                            // OnAdditionalTestView_Closed releases this view, so a reopened view
                            // rereads the stored selection in its constructor.
                            this._AdditionalTestView.Closed += new System.EventHandler(this.OnAdditionalTestView_Closed);
                            this._AdditionalTestView.ShowMe(this._getParentControl());
                            break;

                        case FPSystemMenuTypes.TaskPanelSettings:
                            if (this._TaskPanelSettings == null)
                            {
                                this._TaskPanelSettings = new TpsCtrlTaskPanelSettings();
                            }
                            this._TaskPanelSettings.ShowMe(this._getParentControl());
                            break;

                        case FPSystemMenuTypes.ModPosSettings:
                            if (this._modPosSettings == null)
                            {
                                this._modPosSettings = new TpsCtrlModPosSettings();
                            }
                            this._modPosSettings.ShowMe(this._getParentControl());
                            // _modPosSettings_Closed disposes the view and nulls the field, like
                            // the other handled views.
                            this._modPosSettings.Closed += new System.EventHandler(this._modPosSettings_Closed);
                            break;

                        default:
                            // Only writes to the debug console; no view is opened.
                            DclConsole.WriteLine("[TpsControlPanelFPSystem] Error: View could not be launched.");
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from creating or showing a view end here and do not leave the event
                // handler.
                ExceptionHelp.HandleException(this, "propertyListview_ItemActivate", ex);
            }
        }

        /// <summary>
        /// Unhooks itself first, then disposes the view and clears the field, so a later activation
        /// takes the null branch and builds a new view.
        /// </summary>
        private void _modPosSettings_Closed(object sender, System.EventArgs e)
        {
            try
            {
                this._modPosSettings.Closed -= new System.EventHandler(this._modPosSettings_Closed);
                this._modPosSettings.Dispose();
                this._modPosSettings = null;
            }
            catch (System.Exception ex)
            {
                ExceptionHelp.HandleException(this, "_modifyPositions_Closed", ex);
            }
        }

        /// <summary>
        /// Same unhook, dispose and null sequence for the op-mode view.
        /// </summary>
        private void OnOpModeChange_Closed(object sender, System.EventArgs e)
        {
            try
            {
                this._OpModeChange.Closed -= new System.EventHandler(this.OnOpModeChange_Closed);
                this._OpModeChange.Dispose();
                this._OpModeChange = null;
            }
            catch (System.Exception ex)
            {
                ExceptionHelp.HandleException(this, "OnOpModeChange_Closed", ex);
            }
        }
        /// <summary>
        /// Same unhook, dispose and null sequence for the additional test view.
        /// </summary>
        private void OnAdditionalTestView_Closed(object sender, System.EventArgs e)
        {
            try
            {
                this._AdditionalTestView.Closed -= new System.EventHandler(this.OnAdditionalTestView_Closed);
                this._AdditionalTestView.Dispose();
                this._AdditionalTestView = null;
            }
            catch (System.Exception ex)
            {
                ExceptionHelp.HandleException(this, "OnAdditionalTestView_Closed", ex);
            }
        }
        /// <summary>
        /// Same unhook, dispose and null sequence for the default path view.
        /// </summary>
        private void OnDefPathView_Closed(object sender, System.EventArgs e)
        {
            try
            {
                this._DefPathView.Closed -= new System.EventHandler(this.OnDefPathView_Closed);
                this._DefPathView.Dispose();
                this._DefPathView = null;
            }
            catch (System.Exception ex)
            {
                ExceptionHelp.HandleException(this, "OnDefPathView_Closed", ex);
            }
        }
        /// <summary>
        /// Walks up from Parent until it reaches a control at least 639 wide and 390 high. For
        /// example, a 640x300 parent fails the height test, so its own parent is checked next. If
        /// no ancestor qualifies, or Parent is null, the walk reaches null and reading Width throws
        /// NullReferenceException. The caller's handler catches that exception.
        /// </summary>
        private Control _getParentControl()
        {
            Control parentCtrl = this.Parent;

            while (parentCtrl.Width < 639 || parentCtrl.Height < 390)
            {
                parentCtrl = parentCtrl.Parent;
            }
            return parentCtrl;
        }

        /// <summary>
        /// Releases nothing; _tafSite keeps its value.
        /// </summary>
        public void Uninstall()
        {
        }

        /// <summary>
        /// Stores the site for the views created later, ignores initData, and always reports
        /// success.
        /// </summary>
        public bool Install(object tafSite, object initData)
        {
            this._tafSite = tafSite;

            return true;
        }
    }
}
