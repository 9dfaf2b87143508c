/*
 * Edits the exception-handling settings: it reads the "ExceptionHandling" section's ConversionRule
 * and DisplayLevel values from a settings object, shows them as seven flag check boxes and two
 * radio buttons, and writes them back on OK. The constructor loads the settings into
 * _conversionRule and _displayLevel before building the controls, because each control's initial
 * checked state comes from those fields. On OK the check boxes are folded back into a bitmask, and
 * both values are stored and handed to ExceptionHelp. On Cancel the fields are reloaded from the
 * stored settings.
 */
using System;
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Tps;
using DRAVEVIO.Robotics.Tps.Resources;
using DRAVEVIO.Robotics.Tps.Settings;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using TpsWinForms = DRAVEVIO.Robotics.Tps.Windows.Forms;
using ConversionRuleFromHRes2Exception = DRAVEVIO.Robotics.Dcl.ExceptionHelp.ConversionRuleFromHRes2Exception;

namespace DRAVEVIO.Robotics.Tps.Controls {

	internal class TpsCtrlException : FPSystemMasterDialog {
        private System.Windows.Forms.Label _lblExceptionDisplayLevel;
        private System.Windows.Forms.Label _lblExceptionConversionRule;
        private TpsFPSystemSettings _tpsFPSystemSettings;

        private System.Windows.Forms.RadioButton _radioBtnConversionRuleUnexpected2General;
        private System.Windows.Forms.RadioButton _radioBtnConversionRuleUnexpected2Internal;
        private System.Windows.Forms.CheckBox _checkBoxDisplayUnhandledTrace;
        private System.Windows.Forms.CheckBox _checkBoxDisplayGeneralException;
        private System.Windows.Forms.CheckBox _checkBoxDisplayInternalException;
        private System.Windows.Forms.CheckBox _checkBoxDisplayConnectionException;
        private System.Windows.Forms.CheckBox _checkBoxDisplaySysfailRejectException;
        private System.Windows.Forms.CheckBox _checkBoxDisplayTimeoutException;
        private System.Windows.Forms.CheckBox _checkBoxDisplaySystemException;

        /// <summary>
        /// Holds either unexpectedToGeneral or unexpectedToInternal; _initSettings maps any stored
        /// text onto one of these two.
        /// </summary>
        private ConversionRuleFromHRes2Exception _conversionRule;
        /// <summary>
        /// Bitmask of display flags, one bit per check box: 0x01 unhandled trace, 0x02 General,
        /// 0x04 Internal, 0x08 Connection, 0x10 SysFailReject, 0x20 Timeout, 0x40 System. It stays
        /// 0 when no DisplayLevel is stored.
        /// </summary>
        private int _displayLevel;

		public TpsCtrlException() {
			try {
				Text = "Control Panel - Appearance - Exception Stategy";
                LabelDescription.Text = "Here you define the exception strategy.";
                _tpsFPSystemSettings = new TpsFPSystemSettings(string.Empty);
                // Must run before InitializeComponent, which reads _displayLevel and
                // _conversionRule to preset the check boxes and radio buttons.
                _initSettings();
				InitializeComponent();
				Name = "ConPanSysExc";
			}
			catch (GeneralException ge) {
				ExceptionHelp.ReThrowException(this,"TpsCtrlBackground",ge);
			}
			catch(Exception assertException) {
				ExceptionHelp.GenerateException(this,"TpsCtrlBackground",assertException);
			}
		}

		private void InitializeComponent() {
			try {
                ActionItem.Enabled = true;
                CancelItem.Enabled = true;

                #region Create GUI for Exception Level
                _lblExceptionDisplayLevel = new System.Windows.Forms.Label();
                _lblExceptionDisplayLevel.Font      = TpsFont.Font12b;
                _lblExceptionDisplayLevel.Location  = new System.Drawing.Point(10,10);
                _lblExceptionDisplayLevel.Size      = new System.Drawing.Size(600,20);
                _lblExceptionDisplayLevel.Text      = "Display Level:";
                MainPanel.Controls.Add(_lblExceptionDisplayLevel);

                _lblExceptionConversionRule = new System.Windows.Forms.Label();
                _lblExceptionConversionRule.Font = TpsFont.Font12b;
                _lblExceptionConversionRule.Location = new System.Drawing.Point(10,190);
                _lblExceptionConversionRule.Size = new System.Drawing.Size(600,20);
                _lblExceptionConversionRule.Text = "Conversion Rule:";
                MainPanel.Controls.Add(_lblExceptionConversionRule);

                _checkBoxDisplayUnhandledTrace = new System.Windows.Forms.CheckBox();
                _checkBoxDisplayUnhandledTrace.Font = TpsFont.Font10b;
                _checkBoxDisplayUnhandledTrace.Location = new System.Drawing.Point(30, 40);
                _checkBoxDisplayUnhandledTrace.Size = new System.Drawing.Size(600,20);
                _checkBoxDisplayUnhandledTrace.Text = "Display Unhandled Trace";
                if ((_displayLevel & 0x01) > 0) {
                    _checkBoxDisplayUnhandledTrace.Checked = true;
                }
                MainPanel.Controls.Add(_checkBoxDisplayUnhandledTrace);

                _checkBoxDisplayGeneralException = new System.Windows.Forms.CheckBox();
                _checkBoxDisplayGeneralException.Font = TpsFont.Font10b;
                _checkBoxDisplayGeneralException.Location = new System.Drawing.Point(30,60);
                _checkBoxDisplayGeneralException.Size = new System.Drawing.Size(600,20);
                _checkBoxDisplayGeneralException.Text = "Display GeneralException";
                if ((_displayLevel & 0x02) > 0) {
                    _checkBoxDisplayGeneralException.Checked = true;
                }
                MainPanel.Controls.Add(_checkBoxDisplayGeneralException);

                _checkBoxDisplayInternalException = new System.Windows.Forms.CheckBox();
                _checkBoxDisplayInternalException.Font = TpsFont.Font10b;
                _checkBoxDisplayInternalException.Location = new System.Drawing.Point(30,80);
                _checkBoxDisplayInternalException.Size = new System.Drawing.Size(600,20);
                _checkBoxDisplayInternalException.Text = "Display InternalException";
                if ((_displayLevel & 0x04) > 0) {
                    _checkBoxDisplayInternalException.Checked = true;
                }
                MainPanel.Controls.Add(_checkBoxDisplayInternalException);

                _checkBoxDisplayConnectionException = new System.Windows.Forms.CheckBox();
                _checkBoxDisplayConnectionException.Font = TpsFont.Font10b;
                _checkBoxDisplayConnectionException.Location = new System.Drawing.Point(30,100);
                _checkBoxDisplayConnectionException.Size = new System.Drawing.Size(600,20);
                _checkBoxDisplayConnectionException.Text = "Display ConnectionException";
                if ((_displayLevel & 0x08) > 0) {
                    _checkBoxDisplayConnectionException.Checked = true;
                }
                MainPanel.Controls.Add(_checkBoxDisplayConnectionException);

                _checkBoxDisplaySysfailRejectException = new System.Windows.Forms.CheckBox();
                _checkBoxDisplaySysfailRejectException.Font = TpsFont.Font10b;
                _checkBoxDisplaySysfailRejectException.Location = new System.Drawing.Point(30,120);
                _checkBoxDisplaySysfailRejectException.Size = new System.Drawing.Size(600,20);
                _checkBoxDisplaySysfailRejectException.Text = "Display SysFailRejectException";
                if ((_displayLevel & 0x10) > 0) {
                    _checkBoxDisplaySysfailRejectException.Checked = true;
                }
                MainPanel.Controls.Add(_checkBoxDisplaySysfailRejectException);

                _checkBoxDisplayTimeoutException = new System.Windows.Forms.CheckBox();
                _checkBoxDisplayTimeoutException.Font = TpsFont.Font10b;
                _checkBoxDisplayTimeoutException.Location = new System.Drawing.Point(30,140);
                _checkBoxDisplayTimeoutException.Size = new System.Drawing.Size(600,20);
                _checkBoxDisplayTimeoutException.Text = "Display TimeoutException";
                if ((_displayLevel & 0x20) > 0) {
                    _checkBoxDisplayTimeoutException.Checked = true;
                }
                MainPanel.Controls.Add(_checkBoxDisplayTimeoutException);

                _checkBoxDisplaySystemException = new System.Windows.Forms.CheckBox();
                _checkBoxDisplaySystemException.Font = TpsFont.Font10b;
                _checkBoxDisplaySystemException.Location = new System.Drawing.Point(30,160);
                _checkBoxDisplaySystemException.Size = new System.Drawing.Size(600,20);
                _checkBoxDisplaySystemException.Text = "Display SystemException";
                if ((_displayLevel & 0x40) > 0) {
                    _checkBoxDisplaySystemException.Checked = true;
                }
                MainPanel.Controls.Add(_checkBoxDisplaySystemException);
                #endregion

                #region Create GUI for Conversion Rule
                _radioBtnConversionRuleUnexpected2General = new System.Windows.Forms.RadioButton();
                _radioBtnConversionRuleUnexpected2General.Font = TpsFont.Font10b;
                _radioBtnConversionRuleUnexpected2General.Location = new System.Drawing.Point(30,220);
                _radioBtnConversionRuleUnexpected2General.Size = new System.Drawing.Size(600,20);
                _radioBtnConversionRuleUnexpected2General.Text = "Convert unexpected HResult to GeneralException";
                if (_conversionRule == ConversionRuleFromHRes2Exception.unexpectedToGeneral) {
                    _radioBtnConversionRuleUnexpected2General.Checked = true;
                }
                MainPanel.Controls.Add(_radioBtnConversionRuleUnexpected2General);
                
                _radioBtnConversionRuleUnexpected2Internal = new System.Windows.Forms.RadioButton();
                _radioBtnConversionRuleUnexpected2Internal.Font = TpsFont.Font10b;
                _radioBtnConversionRuleUnexpected2Internal.Location = new System.Drawing.Point(30,240);
                _radioBtnConversionRuleUnexpected2Internal.Size = new System.Drawing.Size(600,20);
                _radioBtnConversionRuleUnexpected2Internal.Text = "Convert unexpected HResult to InternalException";
                if (_conversionRule == ConversionRuleFromHRes2Exception.unexpectedToInternal) {
                    _radioBtnConversionRuleUnexpected2Internal.Checked = true;
                }
                MainPanel.Controls.Add(_radioBtnConversionRuleUnexpected2Internal);
                #endregion
			}
			catch(Exception assertException) {
				ExceptionHelp.GenerateException(this,"InitializeComponent",assertException);
			}
		}

        /// <summary>
        /// A missing ConversionRule, or one equal to the unexpectedToGeneral name, gives
        /// unexpectedToGeneral. Any other text, including text that names neither rule, gives
        /// unexpectedToInternal.
        /// </summary>
        private void _initSettings() {
            try {
                string value = _tpsFPSystemSettings.GetProperty("ExceptionHandling","ConversionRule");
                if (value == null || value == ConversionRuleFromHRes2Exception.unexpectedToGeneral.ToString()) {
                    _conversionRule = ConversionRuleFromHRes2Exception.unexpectedToGeneral;
                }
                else {
                    _conversionRule = ConversionRuleFromHRes2Exception.unexpectedToInternal;
                }
                // DisplayLevel is parsed as base-10 text, so "34" gives 0x22 (General and
                // Timeout). When the value is missing, the field keeps its previous value;
                // non-numeric text throws and goes to the catch below.
                value = _tpsFPSystemSettings.GetProperty("ExceptionHandling", "DisplayLevel");
                if (value != null) {
                    _displayLevel = Convert.ToInt32(value,10);
                }
            }
			catch(Exception assertException) {
				ExceptionHelp.GenerateException(this,"_initSettings",assertException);
			}
        }
		/// <summary>
		/// Disposes each owned control and nulls its field, so a second call skips them, then lets
		/// the base dialog release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				if(disposing) {
                    if (_lblExceptionDisplayLevel != null) { _lblExceptionDisplayLevel.Dispose(); _lblExceptionDisplayLevel = null; }
                    if (_lblExceptionConversionRule != null) { _lblExceptionConversionRule.Dispose(); _lblExceptionConversionRule = null; }
                    if (_radioBtnConversionRuleUnexpected2General != null) { _radioBtnConversionRuleUnexpected2General.Dispose(); _radioBtnConversionRuleUnexpected2General = null; }
                    if (_radioBtnConversionRuleUnexpected2Internal != null) { _radioBtnConversionRuleUnexpected2Internal.Dispose(); _radioBtnConversionRuleUnexpected2Internal = null; }
                    if (_checkBoxDisplayUnhandledTrace != null) { _checkBoxDisplayUnhandledTrace.Dispose(); _checkBoxDisplayUnhandledTrace = null; }
                    if (_checkBoxDisplayGeneralException != null) { _checkBoxDisplayGeneralException.Dispose(); _checkBoxDisplayGeneralException = null; }
                    if (_checkBoxDisplayInternalException != null) { _checkBoxDisplayInternalException.Dispose(); _checkBoxDisplayInternalException = null; }
                    if (_checkBoxDisplayConnectionException != null) { _checkBoxDisplayConnectionException.Dispose(); _checkBoxDisplayConnectionException = null; }
                    if (_checkBoxDisplaySysfailRejectException != null) { _checkBoxDisplaySysfailRejectException.Dispose(); _checkBoxDisplaySysfailRejectException = null; }
                    if (_checkBoxDisplayTimeoutException != null) { _checkBoxDisplayTimeoutException.Dispose(); _checkBoxDisplayTimeoutException = null; }
                    if (_checkBoxDisplaySystemException != null) { _checkBoxDisplaySystemException.Dispose(); _checkBoxDisplaySystemException = null; }
				}
				base.Dispose(disposing);
			}
			catch(GeneralException ex) {
				ExceptionHelp.ReThrowException(this,"Dispose",ex);
			}
			catch(Exception assertException) {
				ExceptionHelp.GenerateException(this,"Dispose",assertException);
			}
		}

        protected override void ActionItem_Click(object sender,System.EventArgs e) {
			// User has pressed the OK button
			try {
                // Rebuilds the mask from zero so that cleared check boxes drop their bit. For
                // example, General and Timeout checked give 0x02 | 0x20 = 0x22, which is stored as
                // "34".
                _displayLevel = 0;
                if (_checkBoxDisplayUnhandledTrace.Checked) {
                    _displayLevel |= 0x01;
                }
                if (_checkBoxDisplayGeneralException.Checked) {
                    _displayLevel |= 0x02;
                }
                if (_checkBoxDisplayInternalException.Checked) {
                    _displayLevel |= 0x04;
                }
                if (_checkBoxDisplayConnectionException.Checked) {
                    _displayLevel |= 0x08;
                }
                if (_checkBoxDisplaySysfailRejectException.Checked) {
                    _displayLevel |= 0x10;
                }
                if (_checkBoxDisplayTimeoutException.Checked) {
                    _displayLevel |= 0x20;
                }
                if (_checkBoxDisplaySystemException.Checked) {
                    _displayLevel |= 0x40;
                }

                // Any state other than the General button being checked selects
                // unexpectedToInternal.
                if (_radioBtnConversionRuleUnexpected2General.Checked) {
                    _conversionRule = ConversionRuleFromHRes2Exception.unexpectedToGeneral;
                }
                else {
                    _conversionRule = ConversionRuleFromHRes2Exception.unexpectedToInternal;
                }
                // Both values are written as text in the same forms _initSettings parses, the enum
                // name and the decimal mask, and StoreSettings then persists them.
                _tpsFPSystemSettings.SetProperty("ExceptionHandling","ConversionRule",_conversionRule.ToString()); 
                _tpsFPSystemSettings.SetProperty("ExceptionHandling","DisplayLevel",_displayLevel.ToString());
                _tpsFPSystemSettings.StoreSettings();
                // The new values go to ExceptionHelp directly as well as into the stored settings.
                ExceptionHelp.DisplayLevel = _displayLevel;
                ExceptionHelp.ConversionRule = _conversionRule;
                base.ActionItem_Click(sender,e);
			}
			catch(Exception assertException) {
				ExceptionHelp.HandleException(this,"ActionItem_Click",assertException);
			}
		}

        protected override void CancelItem_Click(object sender,System.EventArgs e) {
			// User has pressed the Cancel button
			try {
                // Reloads the fields from the stored settings, dropping values that were never
                // stored, before the base cancel handling runs.
                _initSettings();
				base.CancelItem_Click(sender,e);
			}
			catch(Exception assertException) {
				ExceptionHelp.HandleException(this,"CancelItem_Click",assertException);
			}
		}
	}
}
