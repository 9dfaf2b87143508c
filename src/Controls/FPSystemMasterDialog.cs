using DRAVEVIO.Robotics.Dcl.Internal;
using DRAVEVIO.Robotics.Tps.Resources;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using System.Drawing;

namespace DRAVEVIO.Robotics.Tps.Controls
{
    /// <summary>
    /// Master dialog for all Flexpendant system dialogs.
    /// Similar to the old GTPUMasterDialog.
    /// </summary>
    internal class FPSystemMasterDialog : GTPUMasterDialog_Input1
    {
        /// <summary>
        /// _tpsRM
        /// </summary>
        private TpsResourceManager _tpsRM;

        /// <summary>
        /// Controlpanel System master dialog
        /// </summary>
        public FPSystemMasterDialog()
        {
            // Must run before InitializeComponent, which loads the dialog icon through
            // _tpsRM.GetImage; reversing these lines would dereference a null resource manager.
            _tpsRM = new TpsResourceManager();

            InitializeComponent();
        }

        /// <summary>
        /// TpsRM get set
        /// </summary>
        public TpsResourceManager TpsRM
        {
            // Read-only: returns the instance built in the constructor.
            get { return _tpsRM; }
        }
        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            // Basic characteristics of FP dialog
            this.Icon = _tpsRM.GetImage("tpu-FPSystem16.png"); //controlpanel System
            this.Text = "Text: \"Control Panel - System - \".... ";
            this.Size = new Size(639, 390);

            this.Menu = new MainMenu();
            this.CancelItemEnabled = true;
            this.ActionItemEnabled = true;

            //Specific characteristics for a FP dialog
            LabelDescription.Height = LabelDescription.Height * 2;
            LabelDescription.Text = "LabelDescription: \"Here you define .....\"  (space for 2 lines of text)";

            InfoPanel.Controls.Remove(LabelItem);
            if (LabelItem != null)
            {
                LabelItem.Dispose();
                LabelItem = null;
            }

            InfoPanel.Controls.Remove(LabelItemType);
            if (LabelItemType != null)
            {
                LabelItemType.Dispose();
                LabelItemType = null;
            }

            LabelAction.Text = "LabelAction - Eg \"Select .... Then press OK.\"";

        }
    }
}
