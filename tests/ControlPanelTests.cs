/*
 * Checks the control panel's list of entries, and how an entry's dialog, the Close command and
 * closing the host window behave, each test on a fresh Pendant. Entries are read by item text from
 * the list named ConPanSysLV.
 */
using System.Linq;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using Xunit;

namespace DRAVEVIO.Robotics.Tps.Tests
{
    public class ControlPanelTests
    {
        private static string[] _entries(Pendant pendant)
        {
            ListView list = Pendant.Find<ListView>(pendant.Panel, "ConPanSysLV");
            return list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        [Fact]
        public void ListsTheEightEntries()
        {
            using (Pendant pendant = new Pendant())
            {
                // With the shipped settings, the list holds these eight texts in this order,
                // without Exception Strategy.
                Assert.Equal(new[] { "View on Operating Mode Change", "UAS View Level", "Default Path", "Position Naming Rule",
                    "Background", "Additional Test View", "Task Panel Settings", "ModPos Settings" }, _entries(pendant));
            }
        }

        [Fact]
        public void ListsExceptionStrategyWhenTheSettingsEnableIt()
        {
            // An ExceptionHandling section with EnableGUI set to YES adds Exception Strategy as a
            // ninth and last entry.
            using (Pendant pendant = new Pendant("<ExceptionHandling EnableGUI=\"YES\" />"))
            {
                Assert.Equal(9, _entries(pendant).Length);
                Assert.Equal("Exception Strategy", _entries(pendant)[8]);
            }
        }

        [Fact]
        public void AnEntryOpensItsDialogOverTheWindowAndCancelClosesIt()
        {
            using (Pendant pendant = new Pendant())
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open("UAS View Level");
                Assert.Equal("ConPanSysUAS", dialog.Name);
                // The dialog is expected as a child of the host window, laid over the panel, not
                // as a separate form.
                Assert.Same(pendant.Host, dialog.Parent);

                Pendant.Press(dialog, "Cancel");
                Assert.Same(pendant.Panel, pendant.Front);
            }
        }

        [Theory]
        [InlineData("Task Panel Settings")]
        [InlineData("Background")]
        public void ClosingTheWindowReleasesTheDialogShownOverIt(string entry)
        {
            using (Pendant pendant = new Pendant())
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open(entry);
                // Closing the host window is expected to dispose a dialog still open over it, for
                // both entries.
                pendant.Host.Close();
                Assert.True(dialog.IsDisposed);
            }
        }

        [Fact]
        public void CloseClosesThePanelAndItsWindow()
        {
            using (Pendant pendant = new Pendant())
            {
                Pendant.Press(pendant.Panel, "Close");
                Assert.True(pendant.Host.IsDisposed);
            }
        }
    }
}
