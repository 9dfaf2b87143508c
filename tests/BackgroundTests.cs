/*
 * Drives the Background entry of the control panel through Pendant, with HOME pointed at a fresh
 * temporary folder so that a chosen picture's full path and its stored form can both be checked.
 * The constructor sets up that folder, and Dispose puts HOME back and deletes the folder, so each
 * test starts from the same two files. Each test opens the dialog and picks a file through the
 * browse dialog or the Default command. It then presses OK and checks the host window's background
 * and the Display/BackgroundImage key of the settings file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using Xunit;

namespace DRAVEVIO.Robotics.Tps.Tests
{
    /// <summary>
    /// Runs with a HOME folder of its own, holding a GIF and a file that is no image.
    /// </summary>
    public sealed class BackgroundTests : IDisposable
    {
        /// <summary>
        /// Base64 text that the constructor decodes and writes as pic.gif; the first test expects
        /// the host to show that picture.
        /// </summary>
        private const string Gif = "R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7";
        /// <summary>
        /// A new GUID for each test instance gives every test its own folder, so files left by
        /// another test cannot be picked.
        /// </summary>
        private readonly string _home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor replaces HOME, so Dispose can put it back; if HOME was unset
        /// this is null, and setting null removes the variable again.
        /// </summary>
        private readonly string _savedHome = Environment.GetEnvironmentVariable("HOME");

        public BackgroundTests()
        {
            Directory.CreateDirectory(_home);
            File.WriteAllBytes(Path.Combine(_home, "pic.gif"), Convert.FromBase64String(Gif));
            File.WriteAllText(Path.Combine(_home, "bad.gif"), "no image");
            // Pointing HOME here puts pic.gif under HOME, which the first test expects to be
            // stored with the (HOME$) prefix.
            Environment.SetEnvironmentVariable("HOME", _home);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", _savedHome);
            // The delete is recursive because the folder still holds both files.
            Directory.Delete(_home, true);
        }

        /// <summary>
        /// Opens the browse dialog, which is expected in front as the first control of the
        /// Background dialog, then selects the file by its text in the one list box and confirms.
        /// Single throws if there is no list box or more than one.
        /// </summary>
        private static void _choose(GTPUMasterDialog_Input1 background, string file)
        {
            Pendant.Press(background, "Browse...");
            GTPUOpenFileDialog dialog = (GTPUOpenFileDialog)background.Controls[0];
            Pendant.All(dialog).OfType<ListBox>().Single().SelectedItem = file;
            Pendant.Press(dialog, "OK");
        }

        private static bool _shows(GTPUMasterDialog_Input1 dialog, string text)
        {
            // Only visible labels count, so a hidden Stored as: label fails this check in the last
            // test.
            return Pendant.All(dialog).OfType<Label>().Any(label => label.Visible && label.Text == text);
        }

        [Fact]
        public void ABrowsedPictureUnderHomeIsShownAndStoredAsHome()
        {
            using (Pendant pendant = new Pendant())
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open("Background");
                Assert.Equal("ConPanSysBgr", dialog.Name);
                // With the shipped settings, the dialog shows Default as its current picture.
                Assert.True(_shows(dialog, "Default"));

                _choose(dialog, "pic.gif");
                // The dialog shows the full path under the test's HOME, and in the stored form
                // that HOME part becomes (HOME$).
                Assert.True(_shows(dialog, Path.Combine(_home, "pic.gif")));
                Assert.True(_shows(dialog, "Stored as:"));
                Assert.True(_shows(dialog, "(HOME$)/pic.gif"));
                Pendant.Press(dialog, "OK");

                // After OK, the host shows a picture, and the key holds the (HOME$) form rather
                // than the full path.
                Assert.NotNull(pendant.Host.BackgroundImage);
                Assert.Equal("(HOME$)/pic.gif", Pendant.Setting("Display", "BackgroundImage"));
            }
        }

        [Fact]
        public void AFileThatIsNoImageGivesAMessageAndStoresNothing()
        {
            using (Pendant pendant = new Pendant())
            {
                GTPUMasterDialog_Input1 dialog = pendant.Open("Background");
                // bad.gif holds only text, so pressing OK is expected to fail to load it as an
                // image.
                _choose(dialog, "bad.gif");
                Pendant.Press(dialog, "OK");

                // The message is expected as the first control of the Background dialog, shown
                // over it.
                GTPUMasterDialog_Input1 message = (GTPUMasterDialog_Input1)dialog.Controls[0];
                Assert.True(_shows(message, "The file is not a valid image."));
                Assert.Null(Pendant.Setting("Display", "BackgroundImage"));
                Assert.Null(pendant.Host.BackgroundImage);

                Pendant.Press(message, "OK");
                // Closing the message returns to the Background dialog rather than to the panel.
                Assert.Same(dialog, pendant.Front);
            }
        }

        [Fact]
        public void DefaultStoresEmptyAndTakesThePictureAway()
        {
            // Starts from a stored (HOME$) path and a bitmap already on the host, so the test can
            // see Default both take the picture away and set the key to empty.
            using (Pendant pendant = new Pendant("<Display BackgroundImage=\"(HOME$)/pic.gif\" />"))
            {
                pendant.Host.BackgroundImage = new Bitmap(1, 1);
                GTPUMasterDialog_Input1 dialog = pendant.Open("Background");
                // The stored (HOME$) form is shown expanded to the full path under the test's
                // HOME.
                Assert.True(_shows(dialog, Path.Combine(_home, "pic.gif")));

                Pendant.Press(dialog, "Default");
                Pendant.Press(dialog, "OK");

                // Empty rather than null: the key is kept with no value, while Pendant.Setting
                // gives null only for an absent key.
                Assert.Equal(string.Empty, Pendant.Setting("Display", "BackgroundImage"));
                Assert.Null(pendant.Host.BackgroundImage);
            }
        }

        [Fact]
        public void APathUnderNoVariableIsStoredAsItIs()
        {
            // This path begins with the same characters as HOME but does not lie inside it, so the
            // test covers a shared prefix that is not a parent folder.
            string elsewhere = _home + "-elsewhere";
            Directory.CreateDirectory(elsewhere);
            File.Copy(Path.Combine(_home, "pic.gif"), Path.Combine(elsewhere, "other.gif"));
            try
            {
                // The stored path names a pic.gif that this folder does not hold; only other.gif
                // is copied there.
                using (Pendant pendant = new Pendant("<Display BackgroundImage=\"" + elsewhere + "/pic.gif\" />"))
                {
                    GTPUMasterDialog_Input1 dialog = pendant.Open("Background");
                    _choose(dialog, "other.gif");
                    Assert.True(_shows(dialog, Path.Combine(elsewhere, "other.gif")));
                    // No (HOME$) form applies, so the Stored as: label is hidden and the full path
                    // is stored.
                    Assert.False(_shows(dialog, "Stored as:"));
                    Pendant.Press(dialog, "OK");

                    Assert.Equal(Path.Combine(elsewhere, "other.gif"), Pendant.Setting("Display", "BackgroundImage"));
                }
            }
            finally
            {
                // Removed in finally because Dispose deletes only the HOME folder.
                Directory.Delete(elsewhere, true);
            }
        }
    }
}
