/*
 * Checks the main window at start and across restarts: the title and welcome status with the About
 * box, the recent-files list in File kept from one start to the next until it is cleared, and the
 * window bounds kept on exit and reset to defaults by a menu item. Each test starts with
 * Ui.NewFolder, and a restart is Ui.Exit followed by Ui.Start.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CaseLibrary;
using Xunit;

namespace CaseNotes.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsWithWelcomeAndShowsAbout()
        {
            Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Assert.Equal("Forensic CaseNotes version " + CaseLib.AppVersion, main.Text);
            Assert.Equal("Welcome to CaseNotes!", Ui.Status(main));

            string about = null;
            Ui.When("About CaseNotes", f => { about = Ui.Text(f); f.AcceptButton.PerformClick(); });
            Ui.Item(main, "aboutToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            Assert.Contains(CaseLib.AppVersion, about);
            Ui.Exit(main);
        }

        [Fact]
        public void RecentFilesAreKeptOpenedAndCleared()
        {
            string dir = Ui.NewFolder();
            string file = Path.Combine(dir, "Case42.Notes");
            CaseNotes main = Ui.Start();
            // The list is cleared first so that it holds just the case created below.
            Ui.Item(main, "ClearMRUListMenu").PerformClick();
            Ui.NewCase(main, file, 0, false, "");
            Ui.Exit(main);

            main = Ui.Start();
            ToolStripItem[] recent = Ui.RecentFiles(main);
            // "&1" marks the first and newest entry.
            Assert.Equal("&1 " + file, recent.Single().Text);
            recent[0].PerformClick();
            // CaseFile holds the path without its .Notes extension.
            Assert.Equal(file, CaseLib.CaseFile + ".Notes");
            Assert.Equal("Your Case File has verified correctly.", Ui.Status(main));
            Ui.Item(main, "ClearMRUListMenu").PerformClick();
            Assert.Empty(Ui.RecentFiles(main));
            Ui.Exit(main);
            // After another restart the list is still empty, so clearing it was saved.
            main = Ui.Start();
            Assert.Empty(Ui.RecentFiles(main));
            Ui.Exit(main);
        }

        [Fact]
        public void ExitKeepsTheWindowAndResetRestoresTheDefaults()
        {
            Ui.NewFolder();
            CaseNotes main = Ui.Start();
            // Bounds set here must come back unchanged after the restart.
            main.Bounds = new Rectangle(30, 40, 800, 600);
            Ui.Exit(main);
            main = Ui.Start();
            Assert.Equal(new Rectangle(30, 40, 800, 600), main.Bounds);

            Ui.Item(main, "ResetScreenPosMenuItem").PerformClick();
            Assert.Equal(new Rectangle(250, 100, 1010, 750), main.Bounds);
            // A fresh MyUserSettings instance shows that the reset saved the defaults itself,
            // before any exit.
            MyUserSettings saved = new MyUserSettings();
            Assert.Equal(new Size(1010, 750), saved.AppSize);
            Assert.Equal(new Point(250, 100), saved.AppLocation);
            Ui.Exit(main);
        }
    }
}
