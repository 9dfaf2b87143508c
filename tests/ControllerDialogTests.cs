/*
 * Exercises the Default Path dialog and the Position Naming Rule dialog. In the Default Path
 * dialog, a combo box picks the kind of path and a text box shows it, while a browse button opens
 * a folder dialog with a text box of its own. The Position Naming Rule dialog writes to the
 * controller instead of the settings file. Stored paths are checked in the DefaultPaths section
 * that FPDefPathSysSettings reads and writes, keyed by DefaultPaths names.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Dcl.Rapid;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using Xunit;
using Button = DRAVEVIO.Robotics.Tps.Windows.Forms.Button;
using ComboBox = DRAVEVIO.Robotics.Tps.Windows.Forms.ComboBox;

namespace DRAVEVIO.Robotics.Tps.Tests
{
    public class ControllerDialogTests
    {
        private const string DefaultPath = "Default Path";
        /// <summary>
        /// A preset RapidPrograms path, which Pendant adds to the settings file before the panel
        /// starts.
        /// </summary>
        private const string StoredPrograms = "<DefaultPaths RapidPrograms=\"/data/programs\" />";

        private static TextBox _path(GTPUMasterDialog_Input1 dialog)
        {
            // Each dialog checked here is expected to hold exactly one text box outside any dialog
            // shown over it; Single throws otherwise.
            return Pendant.All(dialog).OfType<TextBox>().Single();
        }

        private static GTPUFolderBrowserDialog _browse(GTPUMasterDialog_Input1 dialog)
        {
            Pendant.Find<Button>(dialog, "ConPanSysDefPathBrowseBtn").PerformClick();
            // The folder dialog is expected in front, as the first control of the Default Path
            // dialog.
            return (GTPUFolderBrowserDialog)dialog.Controls[0];
        }

        [Fact]
        public void DefaultPathStoresTheBrowsedFolder()
        {
            using (Pendant pendant = new Pendant())
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open(DefaultPath);
                // Index 1 selects the path stored under RapidModules, as the key checked after OK
                // shows.
                Pendant.Find<ComboBox>(dialog, "ConPanSysDefPathCbox").SelectedIndex = 1;
                GTPUFolderBrowserDialog browser = _browse(dialog);
                _path(browser).Text = "/data/modules";
                Pendant.Press(browser, "OK");
                Assert.Equal("/data/modules", _path(dialog).Text);
                Pendant.Press(dialog, "OK");

                Assert.Equal("/data/modules", Pendant.Setting("DefaultPaths", "RapidModules"));
                // Reopening the dialog reads the stored value back, so the test covers both the
                // write and the read.
                dialog = pendant.Open(DefaultPath);
                Pendant.Find<ComboBox>(dialog, "ConPanSysDefPathCbox").SelectedIndex = 1;
                Assert.Equal("/data/modules", _path(dialog).Text);
            }
        }

        [Fact]
        public void DefaultPathClearStoresAnEmptyPath()
        {
            using (Pendant pendant = new Pendant(StoredPrograms))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open(DefaultPath);
                Assert.Equal("/data/programs", _path(dialog).Text);

                // Clear is expected to store an empty string rather than remove the key;
                // FPDefPathSysSettings reads an absent key as empty in either case.
                Pendant.Find<Button>(dialog, "ConPanSysDefPathClearBtn").PerformClick();
                Pendant.Press(dialog, "OK");

                Assert.Equal(string.Empty, Pendant.Setting("DefaultPaths", "RapidPrograms"));
            }
        }

        [Fact]
        public void BrowsingAnEmptyPathStartsAtHome()
        {
            using (Pendant pendant = new Pendant())
            {
                GTPUFolderBrowserDialog browser = _browse(pendant.Open(DefaultPath));

                // With no path stored, the folder dialog starts at the HOME of the test process.
                Assert.Equal(Environment.GetEnvironmentVariable("HOME"), _path(browser).Text);
            }
        }

        [Fact]
        public void CancelOfTheFolderDialogLeavesThePath()
        {
            using (Pendant pendant = new Pendant(StoredPrograms))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open(DefaultPath);
                GTPUFolderBrowserDialog browser = _browse(dialog);
                // The folder dialog starts at the stored path.
                Assert.Equal("/data/programs", _path(browser).Text);
                _path(browser).Text = "/elsewhere";
                // Cancel discards the edited /elsewhere and leaves the Default Path dialog in
                // front with its text unchanged.
                Pendant.Press(browser, "Cancel");

                Assert.Same(dialog, pendant.Front);
                Assert.Equal("/data/programs", _path(dialog).Text);
            }
        }

        [Fact]
        public void PositionNamingRuleSetsTheClickedRuleOnTheController()
        {
            using (Pendant pendant = new Pendant())
            {
                try
                {
                    GTPUMasterDialog_Input1 dialog = pendant.Open("Position Naming Rule");
                    Assert.True(Pendant.Find<RadioButton>(dialog, "ConPanSysProgRuleAutoRb").Checked);
                    // The dialog's action item starts disabled.
                    Assert.False(dialog.ActionItem.Enabled);

                    Pendant.Find<RadioButton>(dialog, "ConPanSysProgRuleNextRb").PerformClick();
                    Pendant.Press(dialog, "OK");

                    // A new Rapid object reads the rule back, so the check sees what the
                    // controller holds rather than the dialog's state.
                    Assert.Equal(PositionNamingRule.Next, new Rapid().PositionNameRule);
                }
                finally
                {
                    // The rule lives on the controller, outside the settings file that Pendant
                    // restores, so finally sets it back to Auto for later tests.
                    new Rapid().SetPositionNamingRule(PositionNamingRule.Auto);
                }
            }
        }
    }
}
