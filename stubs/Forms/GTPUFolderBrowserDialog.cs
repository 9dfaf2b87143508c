// Stand-in for the pendant framework's folder browser (Tps.Windows.Forms): a pendant dialog whose
// text box holds the folder, starting at InitialDirectory.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// Lets the user choose a folder.
    /// </summary>
    public class GTPUFolderBrowserDialog : GTPUMasterDialog_Input1
    {
        private string _initialDirectory;
        private readonly TextBox _path = new TextBox { Location = new Point(40, 30), Size = new Size(560, 24) };

        /// <summary>
        /// Creates the dialog.
        /// </summary>
        public GTPUFolderBrowserDialog()
        {
            ActionItemEnabled = true;
            CancelItemEnabled = true;
            MainPanel.Controls.Add(_path);
        }

        /// <summary>
        /// The folder shown when the dialog opens.
        /// </summary>
        public string InitialDirectory
        {
            get { return _initialDirectory; }
            set { _initialDirectory = value; _path.Text = value; }
        }

        /// <summary>
        /// The dialog's title.
        /// </summary>
        public string Title
        {
            get { return LabelDescription.Text; }
            set { LabelDescription.Text = value; }
        }

        /// <summary>
        /// The folder chosen with OK.
        /// </summary>
        public string SelectedPath { get; private set; }

        /// <summary>
        /// OK: takes the folder.
        /// </summary>
        protected override void ActionItem_Click(object sender, EventArgs e)
        {
            SelectedPath = _path.Text;
            base.ActionItem_Click(sender, e);
        }
    }
}
