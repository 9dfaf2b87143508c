// Stand-in for the pendant framework's message box (Tps.Windows.Forms): a pendant dialog over its
// owner that does not block, closed with OK.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// Shows a message over a control.
    /// </summary>
    public static class GTPUMessageBox
    {
        /// <summary>
        /// Shows the caption and text over the owner; the callback runs when the box closes.
        /// </summary>
        public static void Show(Control owner, EventHandler callback, string text, string caption,
            MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            GTPUMasterDialog_Input1 box = new GTPUMasterDialog_Input1();
            box.Name = "GTPUMessageBox";
            box.LabelDescription.Text = caption;
            box.MainPanel.Controls.Add(new Label { Text = text, Location = new Point(20, 20), Size = new Size(600, 60) });
            box.ActionItemEnabled = true;
            box.Closed += (sender, e) => box.Dispose();
            if (callback != null)
            {
                box.Closed += callback;
            }
            box.ShowMe(owner);
        }
    }
}
