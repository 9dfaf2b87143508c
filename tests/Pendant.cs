using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Tps.Example;
using DRAVEVIO.Robotics.Tps.Settings;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.WinCore.TPAppFwk.Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVEVIO.Robotics.Tps.Tests
{
    /// <summary>
    /// The example host with the control panel, shown over the shipped settings and those a test adds; the settings
    /// file and the console are put back when it is disposed.
    /// </summary>
    internal sealed class Pendant : IDisposable
    {
        /// <summary>
        /// The settings file is read when the Pendant is created, before the constructor changes
        /// it. Dispose writes it back, so every test starts from the shipped file.
        /// </summary>
        private readonly string _shippedSettings = File.ReadAllText(TpsFPSystemSettings.DefaultFile);
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _output = new StringWriter();

        public Pendant(string settings = null, params TacStartPanelInfo[] views)
        {
            if (settings != null)
            {
                // The fragment goes in just before the closing root tag, making it the last
                // element of the root.
                File.WriteAllText(TpsFPSystemSettings.DefaultFile, _shippedSettings.Replace("</FPSystemSettings>", settings + "</FPSystemSettings>"));
            }
            // Output is redirected before the host is created, so whatever the host writes while
            // starting also appears in Output.
            Console.SetOut(_output);
            TacStartPanelInfos infos = new TacStartPanelInfos();
            // With no views given, the host receives an empty list.
            infos.AddRange(views);
            Host = Program.CreateHost(infos);
            Host.Show();
            // The panel is the host's first child. Dialogs opened later take that place, as Front
            // shows.
            Panel = (GTPUMasterDialog_Input1)Host.Controls[0];
        }

        public Form Host { get; }

        public GTPUMasterDialog_Input1 Panel { get; }

        /// <summary>What the pendant wrote on its console.</summary>
        public string Output
        {
            get { return _output.ToString(); }
        }

        /// <summary>The dialog in front of the window.</summary>
        public GTPUMasterDialog_Input1 Front
        {
            get { return (GTPUMasterDialog_Input1)Host.Controls[0]; }
        }

        /// <summary>Activates the entry of the panel's list and gives the dialog in front.</summary>
        public GTPUMasterDialog_Input1 Open(string entry)
        {
            Activate(Find<DRAVEVIO.Robotics.Tps.Windows.Forms.ListView>(Panel, "ConPanSysLV"), entry);
            return Front;
        }

        public static string Setting(string section, string key)
        {
            return new TpsFPSystemSettings(string.Empty).GetProperty(section, key);
        }

        /// <summary>Touches the item with the text, as a user does.</summary>
        public static void Activate(DRAVEVIO.Robotics.Tps.Windows.Forms.ListView list, string text)
        {
            foreach (DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem item in list.Items)
            {
                // Only the item with matching text ends up selected. If no item matches, none is
                // selected.
                item.Selected = item.Text == text;
            }
            // OnItemActivate is protected, so it is found on the WinForms base type and called by
            // reflection. This raises ItemActivate the way a touch would.
            typeof(System.Windows.Forms.ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(list, new object[] { EventArgs.Empty });
        }

        /// <summary>Presses the command of the dialog's command bar.</summary>
        public static void Press(GTPUMasterDialog_Input1 dialog, string command)
        {
            // If no button has the text, First throws.
            All(dialog).OfType<System.Windows.Forms.Button>().First(button => button.Text == command).PerformClick();
        }

        /// <summary>The control of the dialog, not of a dialog shown over it, named so.</summary>
        public static T Find<T>(Control dialog, string name) where T : Control
        {
            T found = All(dialog).OfType<T>().FirstOrDefault(c => c.Name == name);
            // A missing control fails here with its type and name, rather than as a null reference
            // later.
            Assert.True(found != null, "No " + typeof(T).Name + " " + name);
            return found;
        }

        public static Control[] All(Control dialog)
        {
            // The search does not descend into child dialogs, so controls of a dialog shown over
            // this one are left out. The given control itself is not included.
            return dialog.Controls.Cast<Control>()
                .SelectMany(c => c is GTPUMasterDialog_Input1 ? new Control[0] : new[] { c }.Concat(All(c)))
                .ToArray();
        }

        public void Dispose()
        {
            // The host is disposed before the console is restored, so output written during
            // disposal is still captured. The settings file is put back last.
            Host.Dispose();
            Console.SetOut(_console);
            File.WriteAllText(TpsFPSystemSettings.DefaultFile, _shippedSettings);
        }
    }
}
