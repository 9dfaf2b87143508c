/*
 * Tests drive two pendant settings dialogs through the Pendant harness: one stores a single view
 * for an operating mode, the other stores a set of checked test views. Each test builds a Pendant
 * from optional stored settings XML and the installed view infos, opens a dialog by its title,
 * clicks or activates controls, presses OK, and then reads the stored setting attributes back
 * through Pendant.Setting. The using block disposes the harness after every test.
 */
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.WinCore.TPAppFwk.Base;
using Xunit;
using ListView = DRAVEVIO.Robotics.Tps.Windows.Forms.ListView;
using ListViewItem = DRAVEVIO.Robotics.Tps.Windows.Forms.ListViewItem;
using Button = DRAVEVIO.Robotics.Tps.Windows.Forms.Button;
using ComboBox = DRAVEVIO.Robotics.Tps.Windows.Forms.ComboBox;

namespace DRAVEVIO.Robotics.Tps.Tests
{
    public class ViewDialogTests
    {
        /// <summary>
        /// Three installed views. Only the two whose dll ends in ".gtpu.dll" are expected in the
        /// test-view list, but all three appear in the operating-mode list.
        /// </summary>
        private static readonly TacStartPanelInfo[] Views =
        {
            new TacStartPanelInfo("TpsViewProduction.gtpu.dll", "Tps.Production", "Production Window"),
            new TacStartPanelInfo("TpsViewJogging.gtpu.dll", "Tps.Jogging", "Jogging"),
            new TacStartPanelInfo("CustomerCell.dll", "Customer.Cell", "Cell Overview")
        };

        private const string OpMode = "View on Operating Mode Change";
        private const string AddView = "Additional Test View";

        /// <summary>
        /// Clicking the button is expected to place the list dialog as the first child control of
        /// the mode dialog. The name check stops a wrong Controls[0] from passing unnoticed.
        /// </summary>
        private static GTPUMasterDialog_Input1 _openList(GTPUMasterDialog_Input1 opMode)
        {
            Pendant.Find<Button>(opMode, "ConPanSysOPMDllToLoadBtn").PerformClick();
            GTPUMasterDialog_Input1 list = (GTPUMasterDialog_Input1)opMode.Controls[0];
            Assert.Equal("ConPanSysOPMList", list.Name);
            return list;
        }

        private static string[] _texts(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        [Fact]
        public void OpModeStoresTheViewChosenFromTheList()
        {
            using (Pendant pendant = new Pendant(null, Views))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open(OpMode);
                // With no stored settings, the read-only text box shows "None".
                Assert.Equal("None", Pendant.All(dialog).OfType<TextBox>().Single().Text);
                GTPUMasterDialog_Input1 list = _openList(dialog);
                ListView views = Pendant.Find<ListView>(list, "ConPanSysOPMListLst");
                // The list is expected to be sorted by display text, not by the order of Views.
                Assert.Equal(new[] { "Cell Overview", "Jogging", "Production Window" }, _texts(views));

                Pendant.Activate(views, "Jogging");
                Pendant.Press(list, "OK");
                Assert.Equal("Jogging", Pendant.All(dialog).OfType<TextBox>().Single().Text);
                Pendant.Press(dialog, "OK");

                // The text attribute holds the element name rather than the view title. The
                // default combo selection writes ViewInAuto.
                Assert.Equal("ViewInAuto", Pendant.Setting("ViewInAuto", "text"));
                Assert.Equal("TpsViewJogging.gtpu.dll", Pendant.Setting("ViewInAuto", "dll"));
                Assert.Equal("Tps.Jogging", Pendant.Setting("ViewInAuto", "type"));
                // Only the mode selected in the combo box is written, so ViewInManual stays
                // absent.
                Assert.Null(Pendant.Setting("ViewInManual", "type"));
                // Opening the dialog again reads back the stored choice.
                Assert.Equal("Jogging", Pendant.All(pendant.Open(OpMode)).OfType<TextBox>().Single().Text);
            }
        }

        [Fact]
        public void OpModeClearStoresNoView()
        {
            using (Pendant pendant = new Pendant("<ViewInManual text=\"Jogging\" dll=\"TpsViewJogging.gtpu.dll\" type=\"Tps.Jogging\" />", Views))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open(OpMode);
                // Index 1 selects the manual mode, whose stored view then shows in the text box.
                Pendant.Find<ComboBox>(dialog, "ConPanSysOPMViewInCbox").SelectedIndex = 1;
                Assert.Equal("Jogging", Pendant.All(dialog).OfType<TextBox>().Single().Text);

                Pendant.Find<Button>(dialog, "ConPanSysOPMClearViewBtn").PerformClick();
                Assert.Equal("None", Pendant.All(dialog).OfType<TextBox>().Single().Text);
                Pendant.Press(dialog, "OK");

                Assert.Equal("ViewInManual", Pendant.Setting("ViewInManual", "text"));
                // Clearing writes empty attributes rather than leaving the old dll and type.
                Assert.Equal(string.Empty, Pendant.Setting("ViewInManual", "dll"));
                Assert.Equal(string.Empty, Pendant.Setting("ViewInManual", "type"));
            }
        }

        [Fact]
        public void OpModeListOpensAgainAfterItClosed()
        {
            using (Pendant pendant = new Pendant(null, Views))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open(OpMode);
                // Closing with Cancel and opening again must give a fully filled list, checked by
                // the count of 3.
                Pendant.Press(_openList(dialog), "Cancel");
                GTPUMasterDialog_Input1 list = _openList(dialog);

                Assert.Equal(3, Pendant.Find<ListView>(list, "ConPanSysOPMListLst").Items.Count);
            }
        }

        [Fact]
        public void AdditionalTestViewsStoresTheCheckedViewsAndKeepsTheUnlisted()
        {
            // Other.View is stored but not installed, so it has no row in the list.
            using (Pendant pendant = new Pendant("<AdditionalTestView TestView=\"Tps.Production,Other.View\" />", Views))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open(AddView);
                ListView views = Pendant.Find<ListView>(dialog, "ConPanSysAddViewList");
                Assert.Equal(new[] { "Production Window", "Jogging" }, _texts(views));
                // A row starts checked when its type name appears in the stored comma list.
                Assert.Equal(new[] { true, false }, views.Items.Cast<ListViewItem>().Select(item => item.Checked).ToArray());

                Pendant.Activate(views, "Jogging");
                Pendant.Press(dialog, "OK");

                // Checked installed views come first in list order, and unlisted stored names are
                // appended after them. Here that gives Production, then Jogging, then Other.View.
                Assert.Equal("Tps.Production,Tps.Jogging,Other.View", Pendant.Setting("AdditionalTestView", "TestView"));
            }
        }

        [Fact]
        public void AdditionalTestViewsAllAndNone()
        {
            using (Pendant pendant = new Pendant(null, Views))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open(AddView);
                ListView views = Pendant.Find<ListView>(dialog, "ConPanSysAddViewList");
                Pendant.Press(dialog, "All");
                Assert.All(views.Items.Cast<ListViewItem>(), item => Assert.True(item.Checked));

                Pendant.Press(dialog, "None");
                Pendant.Press(dialog, "OK");

                // With nothing checked, the attribute is written as an empty string.
                Assert.Equal(string.Empty, Pendant.Setting("AdditionalTestView", "TestView"));
            }
        }

        [Fact]
        public void AdditionalTestViewsWithoutTestViewsSaysSo()
        {
            // Only the view without the .gtpu suffix is installed, so there are no test views.
            using (Pendant pendant = new Pendant(null, Views[2]))
            {
                ListView views = Pendant.Find<ListView>(pendant.Open(AddView), "ConPanSysAddViewList");

                Assert.Equal(new[] { "No test views are installed." }, _texts(views));
                // The placeholder row has no check box, so it cannot be stored.
                Assert.False(views.CheckBoxes);
            }
        }
    }
}
