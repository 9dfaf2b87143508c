// Stand-in for the pendant framework's menu (Tps.Windows.Forms): the commands of a dialog's command bar.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// The commands of a dialog.
    /// </summary>
    public class MainMenu
    {
        /// <summary>
        /// The commands, in the order they are shown.
        /// </summary>
        public ObservableCollection<MenuItem> MenuItems { get; } = new ObservableCollection<MenuItem>();
    }

    /// <summary>
    /// A command, shown as a button of the command bar.
    /// </summary>
    public class MenuItem
    {
        private string _text = string.Empty;
        private bool _enabled = true;
        private event EventHandler _changed;

        /// <summary>
        /// Raised when the enabled command is pressed.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// The command's text.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; _changed?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Whether the command can be pressed.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; _changed?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Creates a button that shows the command and raises Click when pressed.
        /// </summary>
        internal System.Windows.Forms.Button CreateButton()
        {
            System.Windows.Forms.Button button = new System.Windows.Forms.Button { Size = new Size(120, 40) };
            EventHandler update = (sender, e) => { button.Text = _text; button.Enabled = _enabled; };
            update(this, EventArgs.Empty);
            _changed += update;
            button.Disposed += (sender, e) => _changed -= update;
            button.Click += (sender, e) =>
            {
                if (_enabled)
                {
                    Click?.Invoke(this, EventArgs.Empty);
                }
            };
            return button;
        }
    }
}
