// Stand-in for the pendant framework's master dialog (Tps.Windows.Forms): an info panel at the top,
// the main panel, and a command bar with the menu's items, OK and Cancel.
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// A pendant dialog of 640x390, shown over a parent control.
    /// </summary>
    public class GTPUMasterDialog_Input1 : UserControl
    {
        private readonly FlowLayoutPanel _commandBar;
        private MainMenu _menu;
        private bool _actionItemEnabled;
        private bool _cancelItemEnabled;

        /// <summary>
        /// Lays out the dialog.
        /// </summary>
        public GTPUMasterDialog_Input1()
        {
            Size = new Size(640, 390);
            MainPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            InfoPanel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 80, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            _commandBar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 50 };
            LabelDescription = _newLabel();
            LabelItemType = _newLabel();
            LabelItem = _newLabel();
            LabelAction = _newLabel();
            InfoPanel.Controls.AddRange(new Control[] { LabelDescription, LabelItemType, LabelItem, LabelAction });
            Controls.AddRange(new Control[] { MainPanel, InfoPanel, _commandBar });
            ActionItem = new MenuItem { Text = "OK" };
            ActionItem.Click += new EventHandler(ActionItem_Click);
            CancelItem = new MenuItem { Text = "Cancel" };
            CancelItem.Click += new EventHandler(CancelItem_Click);
        }

        /// <summary>
        /// Raised when the dialog has closed.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// The panel at the top, holding the labels.
        /// </summary>
        public Panel InfoPanel { get; }

        /// <summary>
        /// The panel below the info panel, for the dialog's own controls.
        /// </summary>
        public Panel MainPanel { get; }

        /// <summary>
        /// What the dialog is for.
        /// </summary>
        public Label LabelDescription { get; set; }

        /// <summary>
        /// The kind of the item the dialog works on.
        /// </summary>
        public Label LabelItemType { get; set; }

        /// <summary>
        /// The item the dialog works on.
        /// </summary>
        public Label LabelItem { get; set; }

        /// <summary>
        /// What the user is to do.
        /// </summary>
        public Label LabelAction { get; set; }

        /// <summary>
        /// The dialog's icon.
        /// </summary>
        public Image Icon { get; set; }

        /// <summary>
        /// The OK command.
        /// </summary>
        public MenuItem ActionItem { get; }

        /// <summary>
        /// The Cancel command.
        /// </summary>
        public MenuItem CancelItem { get; }

        /// <summary>
        /// How the dialog was closed.
        /// </summary>
        public DialogResult DialogResult { get; set; }

        /// <summary>
        /// The commands shown before OK and Cancel.
        /// </summary>
        public MainMenu Menu
        {
            get { return _menu; }
            set
            {
                if (_menu != null)
                {
                    _menu.MenuItems.CollectionChanged -= _onMenuChanged;
                }
                _menu = value;
                if (_menu != null)
                {
                    _menu.MenuItems.CollectionChanged += _onMenuChanged;
                }
                _buildCommandBar();
            }
        }

        /// <summary>
        /// Whether the command bar shows OK.
        /// </summary>
        public bool ActionItemEnabled
        {
            get { return _actionItemEnabled; }
            set { _actionItemEnabled = value; _buildCommandBar(); }
        }

        /// <summary>
        /// Whether the command bar shows Cancel.
        /// </summary>
        public bool CancelItemEnabled
        {
            get { return _cancelItemEnabled; }
            set { _cancelItemEnabled = value; _buildCommandBar(); }
        }

        /// <summary>
        /// Shows the dialog over the parent, in front.
        /// </summary>
        public void ShowMe(Control parent)
        {
            Location = Point.Empty;
            parent.Controls.Add(this);
            BringToFront();
            Show();
        }

        /// <summary>
        /// OK: closes the dialog with DialogResult OK.
        /// </summary>
        protected virtual void ActionItem_Click(object sender, EventArgs e)
        {
            _close(DialogResult.OK);
        }

        /// <summary>
        /// Cancel: closes the dialog with DialogResult Cancel.
        /// </summary>
        protected virtual void CancelItem_Click(object sender, EventArgs e)
        {
            _close(DialogResult.Cancel);
        }

        private void _close(DialogResult result)
        {
            DialogResult = result;
            if (Parent != null)
            {
                Parent.Controls.Remove(this);
            }
            Closed?.Invoke(this, EventArgs.Empty);
        }

        private Label _newLabel()
        {
            return new Label { Size = new Size(620, 20), Margin = Padding.Empty };
        }

        private void _onMenuChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _buildCommandBar();
        }

        private void _buildCommandBar()
        {
            while (_commandBar.Controls.Count > 0)
            {
                _commandBar.Controls[0].Dispose();
            }
            if (_menu != null)
            {
                foreach (MenuItem item in _menu.MenuItems)
                {
                    _commandBar.Controls.Add(item.CreateButton());
                }
            }
            if (_actionItemEnabled)
            {
                _commandBar.Controls.Add(ActionItem.CreateButton());
            }
            if (_cancelItemEnabled)
            {
                _commandBar.Controls.Add(CancelItem.CreateButton());
            }
        }
    }
}
