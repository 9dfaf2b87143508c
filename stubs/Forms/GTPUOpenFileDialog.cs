// Stand-in for the pendant framework's file dialog (Tps.Windows.Forms): a pendant dialog listing
// the folders and the files that match Filter, starting at InitialDirectory.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// Lets the user choose a file.
    /// </summary>
    public class GTPUOpenFileDialog : GTPUMasterDialog_Input1
    {
        private readonly Label _folderLabel = new Label { Location = new Point(10, 0), Size = new Size(600, 20) };
        private readonly ListBox _entries = new ListBox { Location = new Point(10, 20), Size = new Size(600, 200) };
        private string _folder;
        private string _filter = "*.*|*.*";

        /// <summary>
        /// Creates the dialog.
        /// </summary>
        public GTPUOpenFileDialog()
        {
            ActionItemEnabled = true;
            CancelItemEnabled = true;
            MainPanel.Controls.Add(_folderLabel);
            MainPanel.Controls.Add(_entries);
            _entries.DoubleClick += new EventHandler(_entries_DoubleClick);
        }

        /// <summary>
        /// The folder shown when the dialog opens.
        /// </summary>
        public string InitialDirectory
        {
            get { return _folder; }
            set { _show(value); }
        }

        /// <summary>
        /// "Description|pattern": the files offered.
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; _show(_folder); }
        }

        /// <summary>
        /// The file chosen with OK.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// OK: takes the selected file, or opens the selected folder.
        /// </summary>
        protected override void ActionItem_Click(object sender, EventArgs e)
        {
            string entry = _entries.SelectedItem as string;
            if (entry == null)
            {
                return;
            }
            string path = Path.Combine(_folder, entry);
            if (Directory.Exists(path))
            {
                _show(path);
                return;
            }
            FileName = path;
            base.ActionItem_Click(sender, e);
        }

        private void _entries_DoubleClick(object sender, EventArgs e)
        {
            ActionItem_Click(sender, e);
        }

        private void _show(string folder)
        {
            _folder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "/" : folder);
            _folderLabel.Text = _folder;
            _entries.Items.Clear();
            if (!Directory.Exists(_folder))
            {
                return;
            }
            _entries.Items.Add("..");
            foreach (string directory in Directory.GetDirectories(_folder))
            {
                _entries.Items.Add(Path.GetFileName(directory) + "/");
            }
            foreach (string file in Directory.GetFiles(_folder, _filter.Substring(_filter.IndexOf('|') + 1)))
            {
                _entries.Items.Add(Path.GetFileName(file));
            }
        }
    }
}
