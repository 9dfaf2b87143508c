/*
 * Lets the user choose whether UAS is hidden or shown as a message, and saves the choice in the
 * system settings file. The constructor reads the "level" attribute of the "UASViewLevel" section
 * into _uasViewLevel before InitializeComponent runs, because InitializeComponent uses that value
 * to pre-check the matching radio button. On OK, _saveSettingsToXMLFile writes the level of the
 * checked button back and stores the file, and then a reflector message reports the change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime;
using DRAVEVIO.Robotics.Tps.Settings;


namespace DRAVEVIO.Robotics.Tps.Controls
{
    internal class TpsCtrlUASViewLevel : FPSystemMasterDialog
    {
        #region Constructors
        public TpsCtrlUASViewLevel()
        {
            // This is set before the try block, so the field holds an empty string rather than
            // null if the constructor fails before the settings read.
            _uasViewLevel = string.Empty;
            try
            {
                Text = TpsRM.GetString("VIEWFPSYS_TXT_UASVIEWLEVELTITLE"); //"UAS View Level";
                LabelDescription.Text = TpsRM.GetString("VIEWFPSYS_TXT_VIEWUASLEVELINFO");
                LabelAction.Text = TpsRM.GetString("VIEWFPSYS_TXT_VIEWUASLEVELACTION"); //"When UAS is detected:";
                _tpsFPSystemSettings = new TpsFPSystemSettings(string.Empty);
                // This read must come before InitializeComponent, which compares the value to the
                // enum names; a value matching neither Hidden nor Message leaves both buttons
                // unchecked.
                _uasViewLevel = _tpsFPSystemSettings.GetProperty("UASViewLevel", "level");
                InitializeComponent();
                // ABBinit names the buttons, so it must follow InitializeComponent, which creates
                // them.
                ABBinit();
                Name = "ConPanSysUAS";
            }
            catch (GeneralException gE)
            {
                ExceptionHelp.ReThrowException(this, "TpsCtrlUASViewLevel", gE);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "TpsCtrlUASViewLevel", ex);
            }
        }
        #endregion

        private System.Windows.Forms.RadioButton _radioBtnMsg;
        private System.Windows.Forms.RadioButton _radioBtnHide;
        private TpsFPSystemSettings _tpsFPSystemSettings;
        /// <summary>
        /// Holds the level text read at construction, compared against UASViewLevelTypes.ToString()
        /// names. It is not updated when the user changes the selection, because saving reads the
        /// buttons directly.
        /// </summary>
        private string _uasViewLevel;

        private void InitializeComponent()
        {
            // radio button for hide
            _radioBtnHide = new System.Windows.Forms.RadioButton();
            _radioBtnHide.Font = TpsFont.Font10b;
            _radioBtnHide.Location = new Point(30, 60);
            _radioBtnHide.Size = new Size(550, 20);
            _radioBtnHide.Text = TpsRM.GetString("VIEWFPSYS_TXT_UASHIDE");
            // initial value should loaded from settings file
            if (_uasViewLevel.Equals(UASViewLevelTypes.Hidden.ToString()))
            {
                _radioBtnHide.Checked = true;
            }
            MainPanel.Controls.Add(_radioBtnHide);
            // radio button for message
            _radioBtnMsg = new System.Windows.Forms.RadioButton();
            _radioBtnMsg.Font = TpsFont.Font10b;
            _radioBtnMsg.Location = new Point(30, 100);
            _radioBtnMsg.Size = new Size(550, 20);
            _radioBtnMsg.Text = TpsRM.GetString("VIEWFPSYS_TXT_UASMSG");
            // initial value should loaded from settings file
            if (_uasViewLevel.Equals(UASViewLevelTypes.Message.ToString()))
            {
                _radioBtnMsg.Checked = true;
            }
            MainPanel.Controls.Add(_radioBtnMsg);

            //set ok button and cancel button enabled
            ActionItem.Enabled = true;
            CancelItem.Enabled = true;
        }
        private void ABBinit()
        { 
            _radioBtnHide.Name = "ConPanSysUASHideRb";
            _radioBtnMsg.Name = "ConPanSysUASShowRb";
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Free other stuff
                    if (_radioBtnMsg != null)
                    {
                        _radioBtnMsg.Dispose();
                        // Nulling after disposal makes a later Dispose call skip these buttons.
                        _radioBtnMsg = null;
                    }

                    if (_radioBtnHide != null)
                    {
                        _radioBtnHide.Dispose();
                        _radioBtnHide = null;
                    }
                }
                base.Dispose(disposing);
            }
            catch (GeneralException gE)
            {
                ExceptionHelp.ReThrowException(this, "Dispose", gE);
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
                // At most one branch runs; with neither button checked, nothing is written and
                // StoreSettings is not called.
                if (_radioBtnHide.Checked)
                {
                    _tpsFPSystemSettings.SetProperty("UASViewLevel", "level", UASViewLevelTypes.Hidden.ToString());
                    // Each branch stores the file right after setting the property, so the file is
                    // written only when a level was actually set.
                    _tpsFPSystemSettings.StoreSettings();
                }
                else if (_radioBtnMsg.Checked)
                {
                    _tpsFPSystemSettings.SetProperty("UASViewLevel", "level", UASViewLevelTypes.Message.ToString());
                    _tpsFPSystemSettings.StoreSettings();
                }
            }
            catch (GeneralException gE)
            {
                ExceptionHelp.ReThrowException(this, "_saveSettingsToXMLFile", gE);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "_saveSettingsToXMLFile", ex);
            }

        }

//public methods and event handlers
	#region Public and Internal methods

    #endregion    

//protected methods and event handlers
    #region Protected methods and event handlers
        protected override void ActionItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                _saveSettingsToXMLFile();

                //Notify Taf Reflector that XML file has been updated
                TafReflectionMessage msg = new TafReflectionMessage("XML_FILE_CHANGED", "UAS_MESSAGE");
                // The message is sent even when neither button was checked and nothing was saved.
                TafReflector.SendTafReflectorMessage(msg);
                // The base OK handling runs only after saving and notifying complete; any
                // exception goes to HandleException and skips it.
                base.ActionItem_Click(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "ActionItem_Click", ex);
                return;
            }
        }

        protected override void CancelItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This override only adds exception handling around the base cancel handling;
                // nothing is saved or sent.
                base.CancelItem_Click(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "CancelItem_Click", ex);
                return;
            }
        }

    #endregion
    }//TpsCtrlUASViewLevel : MasterDialog end
}
