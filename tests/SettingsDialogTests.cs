/*
 * Checks the settings dialogs: on OK each stores its choice in a section of the settings file and
 * announces the change on the console that Pendant captures, while Cancel writes nothing. The
 * Exception Strategy tests also check the ExceptionHelp values the dialog sets, and what happens
 * when its stored level is not a number. Stored values are read through Pendant.Setting, which
 * loads the settings file anew on each call.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Dcl.Internal;
using DRAVEVIO.Robotics.Tps.Settings;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using Xunit;
using CheckBox = System.Windows.Forms.CheckBox;

namespace DRAVEVIO.Robotics.Tps.Tests
{
    public class SettingsDialogTests
    {
        /// <summary>
        /// The open start of an ExceptionHandling element; each test ends it with its own
        /// attributes and /&gt;.
        /// </summary>
        private const string ExceptionGui = "<ExceptionHandling EnableGUI=\"YES\" ";

        [Fact]
        public void UASViewLevelStoresTheChoiceAndTellsTheHost()
        {
            using (Pendant pendant = new Pendant())
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open("UAS View Level");
                // With nothing stored, the Show choice is checked.
                Assert.True(Pendant.Find<RadioButton>(dialog, "ConPanSysUASShowRb").Checked);

                Pendant.Find<RadioButton>(dialog, "ConPanSysUASHideRb").PerformClick();
                Pendant.Press(dialog, "OK");

                // The enum name Hidden is stored under the level key, and the host's message bus,
                // which writes to the console, gets XML_FILE_CHANGED with UAS_MESSAGE.
                Assert.Equal("Hidden", Pendant.Setting("UASViewLevel", "level"));
                Assert.Contains("XML_FILE_CHANGED UAS_MESSAGE", pendant.Output);
                Assert.Same(pendant.Panel, pendant.Front);
            }
        }

        [Fact]
        public void CancelStoresNothing()
        {
            using (Pendant pendant = new Pendant())
            {
                // Read after Pendant has written its settings, so only a write by the dialog could
                // change the file.
                string settings = File.ReadAllText(TpsFPSystemSettings.DefaultFile);
                GTPUMasterDialog_Input1 dialog = pendant.Open("Task Panel Settings");
                Pendant.Find<RadioButton>(dialog, "ConPanSysTaskAllTasks").PerformClick();
                Pendant.Press(dialog, "Cancel");

                // After Cancel the file is unchanged, even though a radio button was clicked.
                Assert.Equal(settings, File.ReadAllText(TpsFPSystemSettings.DefaultFile));
                Assert.Same(pendant.Panel, pendant.Front);
            }
        }

        [Fact]
        public void ADialogOpenedEarlierKeepsWhatAnotherStoredMeanwhile()
        {
            using (Pendant pendant = new Pendant())
            {
                // If the UAS View Level dialog keeps a settings copy from this first opening, that
                // copy predates the task panel's write. TpsFPSystemSettings.StoreSettings reloads
                // the file and applies only its own changes, so both values are expected to
                // survive.
                Pendant.Press(pendant.Open("UAS View Level"), "Cancel");
                GTPUMasterDialog_Input1 dialog = pendant.Open("Task Panel Settings");
                Pendant.Find<RadioButton>(dialog, "ConPanSysTaskAllTasks").PerformClick();
                Pendant.Press(dialog, "OK");

                dialog = pendant.Open("UAS View Level");
                Pendant.Find<RadioButton>(dialog, "ConPanSysUASHideRb").PerformClick();
                Pendant.Press(dialog, "OK");

                Assert.Equal("AllTasks", Pendant.Setting("TaskPanelSettings", "level"));
                Assert.Equal("Hidden", Pendant.Setting("UASViewLevel", "level"));
            }
        }

        [Fact]
        public void TaskPanelStoresTheChoiceAndHandsItToTheController()
        {
            using (Pendant pendant = new Pendant())
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open("Task Panel Settings");
                Assert.True(Pendant.Find<RadioButton>(dialog, "ConPanSysTaskOnlyNormal").Checked);

                Pendant.Find<RadioButton>(dialog, "ConPanSysTaskAllTasks").PerformClick();
                Pendant.Press(dialog, "OK");

                Assert.Equal("AllTasks", Pendant.Setting("TaskPanelSettings", "level"));
                // DeviceServer.TPSetting is expected to hold the same name, and the console to
                // show a TaskPanelSettings Update message.
                Assert.Equal("AllTasks", DeviceServer.TPSetting);
                Assert.Contains("TaskPanelSettings Update", pendant.Output);
            }
        }

        [Fact]
        public void ModPosWritesTheBoxThatChanged()
        {
            // Only wobj is stored, so the first box, tool, starts unchecked with its key absent,
            // and the second box, wobj, starts checked.
            using (Pendant pendant = new Pendant("<ModPosSettings wobj=\"Yes\" />"))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open("ModPos Settings");
                CheckBox[] boxes = Pendant.All(dialog).OfType<CheckBox>().ToArray();
                Assert.False(boxes[0].Checked);
                Assert.True(boxes[1].Checked);

                boxes[0].Checked = true;
                Pendant.Press(dialog, "OK");

                // Ticking only the tool box stores tool as Yes and leaves wobj at its stored Yes.
                Assert.Equal("Yes", Pendant.Setting("ModPosSettings", "tool"));
                Assert.Equal("Yes", Pendant.Setting("ModPosSettings", "wobj"));
                Assert.Contains("MODPOSSETTINGS UPDATEMODPOSSETTINGS", pendant.Output);
            }
        }

        [Fact]
        public void ModPosWritesNothingWhenNothingChanged()
        {
            using (Pendant pendant = new Pendant("<ModPosSettings tool=\"No\" />"))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open("ModPos Settings");
                // Checking and then unchecking the first box ends where it began, so OK is
                // expected to write no key.
                Pendant.All(dialog).OfType<CheckBox>().First().Checked = true;
                Pendant.All(dialog).OfType<CheckBox>().First().Checked = false;
                Pendant.Press(dialog, "OK");

                Assert.Equal("No", Pendant.Setting("ModPosSettings", "tool"));
                // wobj stays absent, which shows that OK did not write the unchanged box.
                Assert.Null(Pendant.Setting("ModPosSettings", "wobj"));
            }
        }

        [Fact]
        public void ExceptionStrategyStoresTheBitsAndTheRule()
        {
            using (Pendant pendant = new Pendant(ExceptionGui + "/>"))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open("Exception Strategy");
                Assert.Equal("ConPanSysExc", dialog.Name);
                CheckBox[] bits = Pendant.All(dialog).OfType<CheckBox>().ToArray();
                // Seven check boxes, one for each bit, all clear when no DisplayLevel is stored.
                Assert.Equal(7, bits.Length);
                Assert.DoesNotContain(bits, box => box.Checked);

                // Boxes 1 and 6 are bits 1 and 6, so 2 + 64 = 66, which is stored in decimal and
                // equals 0x42.
                bits[1].Checked = true;
                bits[6].Checked = true;
                // The last radio button selects unexpectedToInternal, which is stored by its name.
                Pendant.All(dialog).OfType<RadioButton>().Last().PerformClick();
                Pendant.Press(dialog, "OK");

                Assert.Equal("66", Pendant.Setting("ExceptionHandling", "DisplayLevel"));
                Assert.Equal("unexpectedToInternal", Pendant.Setting("ExceptionHandling", "ConversionRule"));
                Assert.Equal(0x42, ExceptionHelp.DisplayLevel);
                Assert.Equal(ExceptionHelp.ConversionRuleFromHRes2Exception.unexpectedToInternal, ExceptionHelp.ConversionRule);
            }
        }

        [Fact]
        public void ExceptionStrategyShowsTheStoredBitsAndRule()
        {
            using (Pendant pendant = new Pendant(ExceptionGui + "DisplayLevel=\"5\" ConversionRule=\"unexpectedToInternal\" />"))
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open("Exception Strategy");

                // DisplayLevel 5 is 1 + 4, so boxes 0 and 2 are checked, and the second radio
                // button shows the stored rule.
                Assert.Equal(new[] { true, false, true, false, false, false, false },
                    Pendant.All(dialog).OfType<CheckBox>().Select(box => box.Checked).ToArray());
                Assert.Equal(new[] { false, true }, Pendant.All(dialog).OfType<RadioButton>().Select(rb => rb.Checked).ToArray());
            }
        }

        [Fact]
        public void ADisplayLevelThatIsNoNumberKeepsTheDialogClosed()
        {
            using (Pendant pendant = new Pendant(ExceptionGui + "DisplayLevel=\"all\" />"))
            {
                // DisplayLevel all is not a number, so the dialog does not open: the panel stays
                // in front, and an error naming the item-activate handler is written to the
                // console.
                pendant.Open("Exception Strategy");

                Assert.Same(pendant.Panel, pendant.Front);
                Assert.Contains("Error: [TpsControlPanelFPSystem.propertyListview_ItemActivate]", pendant.Output);
                // A later entry still opens, so the failure leaves the panel usable.
                Assert.Equal("ConPanSysUAS", pendant.Open("UAS View Level").Name);
            }
        }
    }
}
