/*
 * Lets the user pick one of three position naming rules (Auto, Next, Star) and writes the choice
 * through Rapid. The constructor builds three radio buttons in MainPanel. InitRadioButtons then
 * reads the current rule through a short-lived Rapid object and checks the matching button. Each
 * button click stores its rule in _activeRule and enables the OK item, and ActionItem_Click sends
 * _activeRule back through a new Rapid object. _activeRule is the one piece of state shared by
 * reading, clicking and saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using DRAVEVIO.Robotics.Dcl.Rapid;
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime;

namespace DRAVEVIO.Robotics.Tps.Controls
{
    internal class TpsCtrlPositionNamingRules : FPSystemMasterDialog
    {          
        public TpsCtrlPositionNamingRules()
        {
            try
            {
                //set title, description and action label
                Text = TpsRM.GetString("VIEWFPSYS_TXT_PNRTITLE");
                // The steps below depend on their order: InitializeComponent creates the three
                // buttons, and both InitRadioButtons and ABBinit dereference them, so either would
                // throw if moved above it.
                LabelDescription.Text = TpsRM.GetString("VIEWFPSYS_TXT_PNRDESCRIPTION");
                LabelAction.Text = TpsRM.GetString("VIEWFPSYS_TXT_PNRACTIONLBL");

                //init the paintbox in the middle
                InitializeComponent();

                //init the three RadioButtons and get the current positon naming rule
                InitRadioButtons();

                Name = "ConPanSysProgRule";
                ABBinit();
            }
            catch (GeneralException gE)
            {
                // A GeneralException goes to ReThrowException and any other exception to
                // GenerateException; each setup method in this class repeats this two-branch
                // pattern.
                ExceptionHelp.ReThrowException(this, "TpsCtrlPositionNamingRules", gE);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "TpsCtrlPositionNamingRules", ex);
            }
        }

        /// <summary>
        /// Releases resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check turns a second Dispose call into a no-op, including the base
            // call.
            if (false == IsDisposed)
            {
                if (disposing)
                {
                    // Free other stuff
                    if (_rbAuto != null)
                    {
                        _rbAuto.Dispose();
                    }
                    _rbAuto = null;

                    if (_rbNext != null)
                    {
                        _rbNext.Dispose();
                    }
                    _rbNext = null;

                    if (_rbStar != null)
                    {
                        _rbStar.Dispose();
                    }
                    _rbStar = null;
                }
                // Let the base class free its resources
                base.Dispose(disposing);
            }
        }
 
//private variables
	#region Variables
        private RadioButton _rbAuto;
        /// <summary>
        /// From InitializeComponent: _rbAuto sits at y 30 with height 25, and each next button
        /// starts 20 pixels below the previous one's bottom, so _rbNext lands at y 75 and _rbStar
        /// at y 120. All three share _rbAuto's size, which is MainPanel.Width minus 30 wide.
        /// </summary>
        private RadioButton _rbNext;
        private RadioButton _rbStar;
        /// <summary>
        /// Holds the rule read in InitRadioButtons and is replaced on each radio button click;
        /// ActionItem_Click writes whatever value it holds at that moment.
        /// </summary>
        private PositionNamingRule _activeRule;
        #endregion Variables

//public methods and event handlers
	#region Public and Internal methods

    #endregion    

//protected methods and event handlers
    #region Protected methods and event handlers
        protected override void ActionItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A new Rapid instance is created only for this write, and the using block
                // releases it even when SetPositionNamingRule throws.
                using (Rapid rapid = new Rapid())
                {
                    rapid.SetPositionNamingRule(_activeRule);
                }
                // This line is reached only if the write succeeded; on an exception
                // HandleException runs instead and the base OK handling is skipped.
                base.ActionItem_Click(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "ActionItem_Click", ex);
            }
        }
    #endregion Protected methods and event handlers

//private methods and event handlers
    #region Private Methods and event handlers
        private void ABBinit()
        {
            _rbAuto.Name = "ConPanSysProgRuleAutoRb";
            _rbNext.Name = "ConPanSysProgRuleNextRb";
            _rbStar.Name = "ConPanSysProgRuleStarRb";
        }
        
        /// <summary>
        /// init the radio buttons and get the current position naming rule
        /// </summary>
        private void InitRadioButtons()
        {
            try
            {
                using (Rapid rapid = new Rapid())
                {
                    // The current rule is read once, and the Rapid object is disposed right after.
                    _activeRule = rapid.PositionNameRule;
                }

                switch (_activeRule)
                {
                    case PositionNamingRule.Auto:
                        _rbAuto.Checked = true;
                        break;

                    case PositionNamingRule.Star:
                        _rbStar.Checked = true;
                        break;

                    case PositionNamingRule.Next:
                        _rbNext.Checked = true;
                        break;

                    // For a value outside the three known rules all buttons are cleared, so
                    // nothing is selected and OK stays disabled until the user clicks one.
                    default:
                        _rbAuto.Checked = false;
                        _rbStar.Checked = false;
                        _rbNext.Checked = false;
                        // invalid value
                        break;
                }
                // All three buttons share one handler, which tells them apart by comparing the
                // sender.
                _rbAuto.Click += new EventHandler(OnRadioButton_Click);
                _rbNext.Click += new EventHandler(OnRadioButton_Click);
                _rbStar.Click += new EventHandler(OnRadioButton_Click);
            }
            catch (GeneralException gE)
            {
                ExceptionHelp.ReThrowException(this, "InitRadioButtons", gE);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "InitRadioButtons", ex);
            }
        }

        /// <summary>
        /// create the radio buttons
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                //
                // _rbAuto
                //
                _rbAuto = new RadioButton();
                _rbAuto.Size = new System.Drawing.Size(MainPanel.Width - 30, 25);
                _rbAuto.Location = new Point(40, 30);
                _rbAuto.Font = TpsFont.Font12b;
                _rbAuto.Text = TpsRM.GetString("VIEWFPSYS_TXT_PNRAUTORB");

                //
                // _rbNext
                //
                _rbNext = new RadioButton();
                _rbNext.Size = _rbAuto.Size;
                _rbNext.Location = new Point(_rbAuto.Left, (_rbAuto.Bottom + 20));
                _rbNext.Font = TpsFont.Font12b;
                _rbNext.Text = TpsRM.GetString("VIEWFPSYS_TXT_PNRNEXTRB");

                //
                // _rbStar
                //
                _rbStar = new RadioButton();
                _rbStar.Size = _rbAuto.Size;
                _rbStar.Location = new Point(_rbNext.Left, (_rbNext.Bottom + 20));
                _rbStar.Font = TpsFont.Font12b;
                _rbStar.Text = TpsRM.GetString("VIEWFPSYS_TXT_PNRSTARRB");

                //add the radio buttons to the paintbox
                MainPanel.Controls.Add(_rbAuto);
                MainPanel.Controls.Add(_rbNext);
                MainPanel.Controls.Add(_rbStar);

                //set ok button disabled and cancel button enabled
                ActionItem.Enabled = false;
                CancelItem.Enabled = true;
            }
            catch (GeneralException gE)
            {
                ExceptionHelp.ReThrowException(this, "InitializeComponent", gE);
            }
            catch (Exception ex)
            {
                ExceptionHelp.GenerateException(this, "InitializeComponent", ex);
            }
        }

        /// <summary>
        /// takes the rule of the clicked radio button
        /// </summary>
        private void OnRadioButton_Click(object sender, EventArgs e)
        {
            // OK stays enabled from the first click on, even if the user clicks the already active
            // rule again.
            try
            { 
                //set the ok button enabled
                ActionItem.Enabled = true;

                //find out which button is pressed
                if (sender.Equals(_rbAuto))
                {
                    _activeRule = PositionNamingRule.Auto;
                }
                else if (sender.Equals(_rbNext))
                {
                    _activeRule = PositionNamingRule.Next;
                }
                else
                {
                    // Any sender that is neither _rbAuto nor _rbNext is taken as Star, because
                    // only these three buttons are wired to this handler.
                    _activeRule = PositionNamingRule.Star;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelp.HandleException(this, "OnRadioButton_Click", ex);
            }
        }
        #endregion
    }//TpsCtrlPositionNamingRules : MasterDialog end
}
