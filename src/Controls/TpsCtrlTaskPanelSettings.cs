/*
 * Shows a control panel dialog with two radio buttons that choose whether the task panel shows
 * only normal tasks or all tasks, kept as the "level" entry of the "TaskPanelSettings" group. The
 * constructor sets the texts, reads the entry, defaults it to OnlyNormal when missing, and checks
 * the matching button. On OK the chosen value is stored, passed to the device server and announced
 * with a reflector message. Cancel writes nothing.
 */
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Tps.Settings;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime;
using System;
using System.Drawing;
using System.Windows.Forms;
using RadioButton = System.Windows.Forms.RadioButton;

namespace DRAVEVIO.Robotics.Tps.Controls
{
    /// <summary>
    /// Dialog for choosing which tasks the task panel shows
    /// </summary>
    internal class TpsCtrlTaskPanelSettings : FPSystemMasterDialog
    {
        /// <summary>
        /// TASKPROPSETTINGS
        /// </summary>
        private const string TASKPROPSETTINGS = "TaskPanelSettings";

        /// <summary>
        /// _radioBtnOnlyNormal
        /// </summary>
        private RadioButton _radioBtnOnlyNormal;

        /// <summary>
        /// _radioBtnAllTasks
        /// </summary>
        private RadioButton _radioBtnAllTasks;

        /// <summary>
        /// Settings store read in the constructor and written on OK.
        /// </summary>
        private TpsFPSystemSettings _tpsFPSystemSettings;
        /// <summary>
        /// _tpsTaskPanelSettings
        /// </summary>
        private string _tpsTaskPanelSettings;

        /// <summary>
        /// Device server that receives the chosen level on each save, alongside the settings store.
        /// </summary>
        private DRAVEVIO.Robotics.Dcl.Internal.DeviceServer _devServer;

        public TpsCtrlTaskPanelSettings()
        {
            _tpsTaskPanelSettings = string.Empty;
            try
            {
                // TpsRM already exists here because the base constructor creates it.
                Text = TpsRM.GetString("VIEWFPSYS_TXT_TASKVIEWTITLE");
                LabelDescription.Text = TpsRM.GetString("VIEWFPSYS_TXT_ADDTASKVIEWLBLDESC1");
                LabelAction.Text = TpsRM.GetString("VIEWFPSYS_TXT_VIEWTASKACTION1");

                _tpsFPSystemSettings = new TpsFPSystemSettings(string.Empty);
                _tpsTaskPanelSettings = _tpsFPSystemSettings.GetProperty(TASKPROPSETTINGS, "level");

                // Only a null result gets the OnlyNormal default; an empty or unrecognized string
                // is kept, and InitializeComponent then checks neither button.
                if (_tpsTaskPanelSettings == null)
                {
                    _tpsTaskPanelSettings = TaskPanelSetting.OnlyNormal.ToString();
                }
                _devServer = new DRAVEVIO.Robotics.Dcl.Internal.DeviceServer();

                // Needs _tpsTaskPanelSettings set first, since it picks the checked button from
                // it; ABBinit in turn needs the buttons it creates.
                InitializeComponent();
                ABBinit();

                Name = "ConPanSysTask";
            }
            catch (GeneralException gex)
            {
                ExceptionHelp.ReThrowException(this, "TpsCtrlTaskPanelSettings", gex);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "TpsCtrlTaskPanelSettings", ex);
            }
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            // Set up the radio button looking for "Normal execution only"
            _radioBtnOnlyNormal = new RadioButton();
            _radioBtnOnlyNormal.Font = TpsFont.Font10b;
            _radioBtnOnlyNormal.Location = new Point(30, 60);
            _radioBtnOnlyNormal.Size = new Size(550, 20);
            _radioBtnOnlyNormal.Text = TpsRM.GetString("VIEWFPSYS_TXT_TASKNORMAL");

            if (_tpsTaskPanelSettings.Equals(TaskPanelSetting.OnlyNormal.ToString()))
            {
                _radioBtnOnlyNormal.Checked = true;
            }
            MainPanel.Controls.Add(_radioBtnOnlyNormal);


            //Set up the radio button looking for "All tasks"
            _radioBtnAllTasks = new RadioButton();
            _radioBtnAllTasks.Font = TpsFont.Font10b;
            _radioBtnAllTasks.Location = new Point(30, 100);
            _radioBtnAllTasks.Size = new Size(550, 20);
            _radioBtnAllTasks.Text = TpsRM.GetString("VIEWFPSYS_TXT_TASKALL");

            if (_tpsTaskPanelSettings.Equals(TaskPanelSetting.AllTasks.ToString()))
            {
                _radioBtnAllTasks.Checked = true;
            }
            MainPanel.Controls.Add(_radioBtnAllTasks);

            ActionItem.Enabled = true;
            CancelItem.Enabled = true;
        }

        /// <summary>
        /// ABBinit
        /// </summary>
        private void ABBinit()
        {
            // Gives each button a fixed Name, independent of its localized Text.
            _radioBtnOnlyNormal.Name = "ConPanSysTaskOnlyNormal";
            _radioBtnAllTasks.Name = "ConPanSysTaskAllTasks";
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Radio buttons are disposed and nulled only when disposing is true; the null
                // checks make a repeated call skip them.
                if (disposing)
                {
                    if (_radioBtnAllTasks != null)
                    {
                        _radioBtnAllTasks.Dispose();
                        _radioBtnAllTasks = null;
                    }

                    if (_radioBtnOnlyNormal != null)
                    {
                        _radioBtnOnlyNormal.Dispose();
                        _radioBtnOnlyNormal = null;
                    }
                }
                base.Dispose(disposing);
            }
            catch (GeneralException gex)
            {
                ExceptionHelp.ReThrowException(this, "Dispose", gex);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "Dispose", ex);
            }
        }

        /// <summary>
        /// _saveSettingsToXMLFile
        /// </summary>
        private void _saveSettingsToXMLFile()
        {
            try
            {
                // Both buttons share MainPanel, so at most one is checked; when neither is,
                // nothing is stored and the device server is not called.
                if (_radioBtnOnlyNormal.Checked)
                {
                    // The value is written and stored on every OK, even if unchanged, and the same
                    // string is passed to the device server.
                    _tpsFPSystemSettings.SetProperty(TASKPROPSETTINGS, "level", TaskPanelSetting.OnlyNormal.ToString());
                    _tpsFPSystemSettings.StoreSettings();
                    _devServer.SetTPSetting(TaskPanelSetting.OnlyNormal.ToString());
                }
                else if (_radioBtnAllTasks.Checked)
                {
                    _tpsFPSystemSettings.SetProperty(TASKPROPSETTINGS, "level", TaskPanelSetting.AllTasks.ToString());
                    _tpsFPSystemSettings.StoreSettings();
                    _devServer.SetTPSetting(TaskPanelSetting.AllTasks.ToString());
                }
            }
            catch (GeneralException gex)
            {
                ExceptionHelp.ReThrowException(this, "_saveSettingsToXMLFile", gex);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "_saveSettingsToXMLFile", ex);
            }
        }

        protected override void ActionItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Saving comes before the "Update" message on TASKPROPSETTINGS, which is sent even
                // when no button was checked and nothing was saved.
                _saveSettingsToXMLFile();
                TafReflector.SendTafReflectorMessage(new TafReflectionMessage(TASKPROPSETTINGS, "Update"));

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
                // Cancel only defers to the base; the selection is not saved and the device server
                // is not called.
                base.CancelItem_Click(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "CancelItem_Click", ex);
            }
        }
    }
}
