using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Taf.Base;
using DRAVEVIO.Robotics.Tps.ControlPanel;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.WinCore.TPAppFwk.Base;

namespace DRAVEVIO.Robotics.Tps.Example
{
    /// <summary>
    /// Does the pendant's part: creates the control panel that its TacControlPanelInfo attribute
    /// names, installs it with the TAF site and shows it in a window until it closes.
    /// </summary>
    public static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(CreateHost(ReadViews(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "views.txt"))));
        }

        /// <summary>
        /// Reads the installed views: one a line, as assembly, control type, description.
        /// </summary>
        public static TacStartPanelInfos ReadViews(string file)
        {
            TacStartPanelInfos views = new TacStartPanelInfos();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split(new[] { ',' }, 3);
                if (parts.Length == 3)
                {
                    views.Add(new TacStartPanelInfo(parts[0].Trim(), parts[1].Trim(), parts[2].Trim()));
                }
            }
            return views;
        }

        /// <summary>
        /// Creates the window holding the installed control panel; it closes with the panel.
        /// </summary>
        public static Form CreateHost(TacStartPanelInfos views)
        {
            Form host = new Form { ClientSize = new Size(640, 390), FormBorderStyle = FormBorderStyle.FixedSingle };
            TacControlPanelInfo info = (TacControlPanelInfo)Attribute.GetCustomAttribute(
                typeof(TpsControlPanelFPSystem), typeof(TacControlPanelInfo));
            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, info.AssemblyName));
            GTPUMasterDialog_Input1 panel = (GTPUMasterDialog_Input1)assembly.CreateInstance(info.TypeName);
            ((ITacSetup)panel).Install(new TafSite(host, views), null);
            panel.Closed += (sender, e) => host.Close();
            host.Controls.Add(panel);
            return host;
        }
    }
}
