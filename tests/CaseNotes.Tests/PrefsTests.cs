/*
 * Drives the CaseNotes Preferences dialog through queued Ui answers and checks the settings file
 * that Ui.NewFolder points Program.IniFile at. One test saves values, overwrites the CaseLib
 * globals, and expects Program.LoadSettings to bring the saved values back and the main window to
 * show the saved note size. The other expects a missing folder and a size that is not a number to
 * be refused, each with a message, and no settings file to be written.
 */
using System.IO;
using System.Windows.Forms;
using CaseLibrary;
using Xunit;

namespace CaseNotes.Tests
{
    public class PrefsTests
    {
        [Fact]
        public void SettingsAreWrittenAndLoadedAtStart()
        {
            string dir = Ui.NewFolder();
            // A fresh folder has no settings file yet, so loading reports false before the dialog
            // has written one.
            Assert.False(Program.LoadSettings());
            // The answer is queued before ShowDialog, so its timer can act once the modal dialog
            // is up.
            Ui.When("CaseNotes Preferences", f =>
            {
                Ui.Set(f, "DefPathBox", dir);
                Ui.Set(f, "MetaFontBox", "DejaVu Sans");
                Ui.Set(f, "MetaSizeBox", "11");
                Ui.Set(f, "NoteFontBox", "DejaVu Serif");
                Ui.Set(f, "NoteSizeBox", "12");
                Ui.Find<CheckBox>(f, "MakeBackupBox").Checked = false;
                Ui.Click(f, "OKButton");
            });
            Assert.Equal(DialogResult.OK, new Prefs().ShowDialog());

            // The globals are given other values first, so the assertions show that the values
            // came from the file and not from the dialog's own writes.
            CaseLib.DefPath = null;
            CaseLib.MetaFont = CaseLib.NoteFont = "Arial";
            CaseLib.MetaSize = CaseLib.NoteSize = "9";
            CaseLib.MakeBackup = true;
            Assert.True(Program.LoadSettings());
            Assert.Equal(new object[] { dir, "DejaVu Sans", "11", "DejaVu Serif", "12", false, true },
                new object[] { CaseLib.DefPath, CaseLib.MetaFont, CaseLib.MetaSize, CaseLib.NoteFont, CaseLib.NoteSize, CaseLib.MakeBackup, CaseLib.IniExists });
            CaseNotes main = Ui.Start();
            // The main window's SizeButton shows the note size loaded from the settings, 12 here.
            Assert.Equal("12", Ui.Item(main, "SizeButton").Text);
            Ui.Exit(main);
        }

        [Fact]
        public void MissingFolderAndSizeThatIsNotANumberAreRefused()
        {
            string dir = Ui.NewFolder();
            // A single step makes both attempts. Each refused OK opens a message box while the
            // step is still running, and the two Reply steps queued after it answer those boxes.
            // The form stays open until Cancel.
            Ui.When("CaseNotes Preferences", f =>
            {
                Ui.Set(f, "DefPathBox", Path.Combine(dir, "missing"));
                Ui.Click(f, "OKButton");
                Ui.Set(f, "DefPathBox", dir);
                Ui.Set(f, "NoteSizeBox", "ten");
                Ui.Click(f, "OKButton");
                Assert.True(f.Visible);
                f.CancelButton.PerformClick();
            });
            // The When step is taken off the queue before it acts, so these replies are next in
            // line when the message boxes open.
            Ui.Reply("CaseNotes Preferences", DialogResult.OK);
            Ui.Reply("CaseNotes Preferences", DialogResult.OK);
            Assert.Equal(DialogResult.Cancel, new Prefs().ShowDialog());
            Ui.AllAnswered();
            Assert.Contains("does not exist", Ui.Messages[0]);
            Assert.Contains("whole numbers", Ui.Messages[1]);
            // Refused input leaves no settings file behind.
            Assert.False(File.Exists(Program.IniFile));
        }
    }
}
