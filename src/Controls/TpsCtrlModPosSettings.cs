/*
 * Shows a control panel dialog with two check boxes, for tool and work object, that mirror the
 * "tool" and "wobj" entries of the "ModPosSettings" group in the flexpendant system settings. The
 * constructor builds the controls, replaces the base dialog's placeholder texts, then reads both
 * entries once into cached strings and sets the boxes from them. On OK the cached strings are
 * compared with the boxes so that only changed entries are written and stored, and a reflector
 * message announces the update. Cancel writes nothing.
 */
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Tps.Resources;
using DRAVEVIO.Robotics.Tps.Settings;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime;
using System;
using System.Drawing;
using System.Windows.Forms;
using CheckBox = DRAVEVIO.Robotics.Tps.Windows.Forms.CheckBox;

namespace DRAVEVIO.Robotics.Tps.Controls
{
    /// <summary>
    /// TpsCtrlModPosSettings
    /// </summary>
    internal class TpsCtrlModPosSettings : FPSystemMasterDialog
    {
        /// <summary>
        /// Check boxes whose Checked state holds the user's choice for the tool and work object
        /// entries; they must exist before the constructor reads the settings into them.
        /// </summary>
        private CheckBox _cbTool;
        private CheckBox _cbWobj;

        /// <summary>
        /// Captions placed beside the check boxes, which are given no text of their own here.
        /// </summary>
        private TpsLabel _lblTool;
        private TpsLabel _lblWobj;

        /// <summary>
        /// Settings store read in the constructor and written on OK; it is created with an empty
        /// string argument and is only dropped, not disposed, in Dispose.
        /// </summary>
        private TpsFPSystemSettings _tpsFPSystemSettings;
        /// <summary>
        /// Values as read when the dialog opened; SaveSettingsToXMLFile compares the boxes against
        /// these cached strings, not against the store, to decide whether to write.
        /// </summary>
        private string _tpsModPosSettingsTool = string.Empty;
        private string _tpsModPosSettingsWobj = string.Empty;

        public TpsCtrlModPosSettings()
        {
            try
            {
                _tpsFPSystemSettings = new TpsFPSystemSettings(string.Empty);

                // The check boxes are created here, so this must come before the lines that set
                // Checked; InitText follows so its resource texts replace the placeholder texts
                // set by the base dialog.
                InitializeComponent();
                InitText();

                // A missing, empty or "No" value leaves the box unchecked; any other string, not
                // just "Yes", checks it.
                _tpsModPosSettingsTool = _tpsFPSystemSettings.GetProperty("ModPosSettings", "tool");
                if (string.IsNullOrEmpty(_tpsModPosSettingsTool) ||
                    _tpsModPosSettingsTool == "No")
                    _cbTool.Checked = false;
                else
                    _cbTool.Checked = true;

                // Same rule as for the tool entry, applied to the work object entry.
                _tpsModPosSettingsWobj = _tpsFPSystemSettings.GetProperty("ModPosSettings", "wobj");
                if (string.IsNullOrEmpty(_tpsModPosSettingsWobj) ||
                    _tpsModPosSettingsWobj == "No")
                    _cbWobj.Checked = false;
                else
                    _cbWobj.Checked = true;
            }
            catch (GeneralException gex)
            {
                ExceptionHelp.ReThrowException(this, "TpsControlPanelModPosSettings", gex);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "TpsControlPanelModPosSettings", ex);
            }
        }

        /// <summary>
        /// InitText
        /// </summary>
        private void InitText()
        {
            try
            {
                Text = TpsRM.GetString("VIEWFPSYS_TXT_MODPOS_TITLE");
                LabelDescription.Text = TpsRM.GetString("VIEWFPSYS_TXT_MODPOSVIEWDESC");
                LabelAction.Text = TpsRM.GetString("VIEWFPSYS_TXT_MODPOSVIEWACTION");
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "InitText", ex);
            }
        }

        /// <summary>
        /// SaveSettingsToXMLFile
        /// </summary>
        private void SaveSettingsToXMLFile()
        {
            try
            {
                // Writes only on a change: checked with a cached value other than "Yes" (say "" or
                // "No") becomes "Yes", and unchecked with "Yes" becomes "No"; a box that matches
                // its cached value causes no write.
                if (_cbTool.Checked == true && _tpsModPosSettingsTool != "Yes")
                {
                    _tpsFPSystemSettings.SetProperty("ModPosSettings", "tool", "Yes");
                    // Stored right after each change, so two changed boxes lead to two
                    // StoreSettings calls.
                    _tpsFPSystemSettings.StoreSettings();
                }
                else if (_cbTool.Checked == false && _tpsModPosSettingsTool == "Yes")
                {
                    _tpsFPSystemSettings.SetProperty("ModPosSettings", "tool", "No");
                    _tpsFPSystemSettings.StoreSettings();
                }

                // Same comparison for the work object entry, made whatever the tool result was.
                if (_cbWobj.Checked == true && _tpsModPosSettingsWobj != "Yes")
                {
                    _tpsFPSystemSettings.SetProperty("ModPosSettings", "wobj", "Yes");
                    _tpsFPSystemSettings.StoreSettings();
                }
                else if (_cbWobj.Checked == false && _tpsModPosSettingsWobj == "Yes")
                {
                    _tpsFPSystemSettings.SetProperty("ModPosSettings", "wobj", "No");
                    _tpsFPSystemSettings.StoreSettings();
                }
            }
            catch (GeneralException gex)
            {
                ExceptionHelp.ReThrowException(this, "SaveSettingsToXMLFile", gex);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "SaveSettingsToXMLFile", ex);
            }
        }

        protected override void ActionItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Settings are stored before the reflector message goes out; the message is sent
                // even when nothing changed.
                SaveSettingsToXMLFile();

                // send reflector message to HMI
                TafReflectionMessage msg = new TafReflectionMessage("MODPOSSETTINGS", "UPDATEMODPOSSETTINGS");
                TafReflector.SendTafReflectorMessage(msg);
                // The base handler runs last, after saving and notifying.
                base.ActionItem_Click(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "ActionItem_Click", ex);
            }
        }

        protected override void CancelItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel only defers to the base, so check box changes are never written to the
                // settings.
                base.CancelItem_Click(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "CancelItem_Click", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Guard so a second Dispose call skips both the control cleanup and the base call.
                if (!IsDisposed)
                {
                    if (disposing)
                    {
                        // Controls are released and nulled only for an explicit dispose; when
                        // disposing is false only the base is called.
                        if (_cbTool != null)
                        {
                            _cbTool.Dispose();
                            _cbTool = null;
                        }

                        if (_cbWobj != null)
                        {
                            _cbWobj.Dispose();
                            _cbWobj = null;
                        }

                        if (_lblTool != null)
                        {
                            _lblTool.Dispose();
                            _lblTool = null;
                        }

                        if (_lblWobj != null)
                        {
                            _lblWobj.Dispose();
                            _lblWobj = null;
                        }

                        if (_tpsFPSystemSettings != null)
                        {
                            // The settings object is only dereferenced here, not disposed.
                            _tpsFPSystemSettings = null;
                        }
                    }
                    base.Dispose(disposing);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "Dispose", ex);
            }
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                // Group box
                _cbTool = new CheckBox();
                _cbTool.Location = new Point(30, 60);

                _lblTool = new TpsLabel();
                _lblTool.BorderStyle = BorderStyle.None;
                _lblTool.Font = TpsFont.Font12b;
                _lblTool.Location = new Point(65, 66);
                _lblTool.Size = new Size(300, 24);
                _lblTool.Title = TpsRM.GetString("QUICKSE_TXT_TOOL");

                _cbWobj = new CheckBox();
                _cbWobj.Location = new Point(30, 110);

                _lblWobj = new TpsLabel();
                _lblWobj.BorderStyle = BorderStyle.None;
                _lblWobj.Font = TpsFont.Font12b;
                _lblWobj.Location = new Point(65, 116);
                _lblWobj.Size = new Size(300, 24);
                _lblWobj.Title = TpsRM.GetString("QUICKSE_TXT_WOBJ");

                MainPanel.Controls.Add(_lblTool);
                MainPanel.Controls.Add(_lblWobj);
                MainPanel.Controls.Add(_cbTool);
                MainPanel.Controls.Add(_cbWobj);
                ActionItem.Enabled = true;
                CancelItem.Enabled = true;
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "InitializeComponent", ex);
            }
        }
    }
}
