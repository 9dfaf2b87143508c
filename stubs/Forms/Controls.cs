// Stand-in for the pendant framework's simple controls and fonts (Tps.Windows.Forms).
using System.Drawing;

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// A pendant combo box: a pick list.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Creates a pick list.
        /// </summary>
        public ComboBox()
        {
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }
    }

    /// <summary>
    /// A pendant button.
    /// </summary>
    public class Button : System.Windows.Forms.Button
    {
        /// <summary>
        /// Creates a button in the pendant's font.
        /// </summary>
        public Button()
        {
            Font = TpsFont.Font14;
        }
    }

    /// <summary>
    /// A pendant check box.
    /// </summary>
    public class CheckBox : System.Windows.Forms.CheckBox
    {
    }

    /// <summary>
    /// A pendant label.
    /// </summary>
    public class TpsLabel : System.Windows.Forms.Label
    {
        /// <summary>
        /// The label's text.
        /// </summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    /// <summary>
    /// The pendant's fonts, by pixel size; b is bold.
    /// </summary>
    public static class TpsFont
    {
        public static readonly Font Font10 = _font(10, FontStyle.Regular);
        public static readonly Font Font10b = _font(10, FontStyle.Bold);
        public static readonly Font Font12 = _font(12, FontStyle.Regular);
        public static readonly Font Font12b = _font(12, FontStyle.Bold);
        public static readonly Font Font13 = _font(13, FontStyle.Regular);
        public static readonly Font Font14 = _font(14, FontStyle.Regular);
        public static readonly Font Font14b = _font(14, FontStyle.Bold);

        private static Font _font(float size, FontStyle style)
        {
            return new Font(FontFamily.GenericSansSerif, size, style, GraphicsUnit.Pixel);
        }
    }
}
