/*
 * Tests adding notes, refusing an empty note and keeping a user tab's text. The text must survive
 * a save, a close, a reopen from the recent-file list and a fresh start, in both plain and rich
 * mode. The last test checks that saving rotates backups and that backup validation finds a
 * damaged copy, with and without a password. Counts, stored note data and the audit log are read
 * from CaseLib's static members after each action.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CaseLibrary;
using Xunit;

namespace CaseNotes.Tests
{
    public class NoteTests
    {
        [Fact]
        public void AddedNoteIsCountedShownAndLogged()
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), 0, false, "");
            Ui.AddNote(main, "Photographed the garden path.");
            Ui.AddNote(main, "Saw the broken window.");

            // The note count is kept as a string in CaseMetaData[12, 0]: "2" after two notes, and
            // "0" in EmptyNoteIsRefused.
            Assert.Equal("2", CaseLib.CaseMetaData[12, 0]);
            Assert.EndsWith("*", Ui.Tabs(main).TabPages[0].Text);
            string view = Ui.Find<RichTextBox>(main, "caseTextBox").Text;
            Assert.Contains("Saw the broken window.", view);
            // Each note begins with its separator on a line of its own.
            Assert.Equal(2, view.Split('\n').Count(line => line == "___________________"));
            // The audit entry for the second note carries the GetMd5 value of ExistNoteData[1].
            Assert.Contains("New contemporaneous case note entered.\nHash value: " + CaseLib.GetMd5(CaseLib.ExistNoteData[1]),
                Ui.Find<RichTextBox>(main, "AuditRTF").Text);
            // This exit is given DialogResult.No, and no .Plain file is expected afterwards.
            Ui.Exit(main, DialogResult.No);
            Assert.False(File.Exists(Path.Combine(dir, "Case42.Plain")));
        }

        [Fact]
        public void EmptyNoteIsRefused()
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), 0, false, "");
            Ui.When("New Contemporaneous Note", f =>
            {
                // OK on an empty note is expected to raise the "empty note" message and leave the
                // dialog open. Cancel then closes it, so NewNoteData stays null.
                Ui.Click(f, "OKButton");
                Assert.True(f.Visible);
                f.CancelButton.PerformClick();
            });
            Ui.Reply("New Contemporaneous Note", DialogResult.OK);
            Ui.Item(main, "addANewNoteToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            Assert.Contains("empty note", Ui.Messages[0]);
            Assert.Null(CaseLib.NewNoteData);
            Assert.Equal("0", CaseLib.CaseMetaData[12, 0]);
            Ui.Exit(main);
        }

        // The user tab's text is kept through a save, a close and a reopen in the same run.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UserTabTextIsSavedAndReopened(bool rich)
        {
            string dir = Ui.NewFolder();
            string file = Path.Combine(dir, "Case42.Notes");
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, file, 2, rich, "");
            // Tab index 2 is the second user tab, RTF1.
            Ui.Tabs(main).SelectedIndex = 2;
            RichTextBox tab = Ui.Find<RichTextBox>(main, "RTF1");
            // An empty selection at the end followed by setting SelectedText appends the words to
            // the tab.
            tab.Select(tab.TextLength, 0);
            tab.SelectedText = "Witness list";
            Assert.EndsWith("*", Ui.Tabs(main).TabPages[2].Text);
            if (rich)
            {
                tab.Select(tab.Text.IndexOf("Witness"), 7);
                Ui.Item(main, "toolBarBold").PerformClick();
                Assert.True(tab.SelectionFont.Bold);
                // A selection of two fonts takes one font with the style.
                tab.Select(tab.Text.IndexOf("Witness"), 12);
                Ui.Item(main, "toolBarBold").PerformClick();
                Assert.True(tab.SelectionFont.Bold);
            }
            Ui.Item(main, "saveToolStripMenuItem").PerformClick();
            // Saving clears the unsaved "*" from the tab title.
            Assert.DoesNotContain("*", Ui.Tabs(main).TabPages[2].Text);
            Ui.Item(main, "CloseMenuItem").PerformClick();

            // Opening the first recent-file entry after the close must bring back the saved tab
            // text within the same run.
            Ui.RecentFiles(main)[0].PerformClick();
            Assert.Contains("Witness list", Ui.Find<RichTextBox>(main, "RTF1").Text);
            Ui.Item(main, "saveToolStripMenuItem").PerformClick();
            Ui.Exit(main);

            main = Ui.Start(file);
            Assert.Contains("Witness list", Ui.Find<RichTextBox>(main, "RTF1").Text);
            // "\b" is the RTF bold control word. It is expected in the saved tab data only when
            // the tab is rich.
            Assert.Equal(rich, CaseLib.ExistTab2Data.Contains("\\b"));
            Ui.Exit(main);
        }

        // A password-protected case's backups are copies of its encrypted file.
        [Theory]
        [InlineData("")]
        [InlineData("s3cret")]
        public void SaveRotatesBackupsAndValidationFindsTheDamagedOne(string pass)
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), 0, false, pass);
            Ui.AddNote(main, "Saw the broken window.");
            Ui.Item(main, "saveToolStripMenuItem").PerformClick();
            Assert.Equal("CaseNotes Saved.", Ui.Status(main));
            Assert.Contains("Case file saved.", Ui.Find<RichTextBox>(main, "AuditRTF").Text);
            // Sorting by full path orders the backups by number. One save is expected to leave
            // BackUp01 and BackUp02, with BackUp01 matching the case file byte for byte.
            string[] backups = Directory.GetFiles(Path.Combine(dir, "Backup")).OrderBy(b => b).ToArray();
            Assert.Equal(new[] { "Case42.BackUp01", "Case42.BackUp02" }, backups.Select(Path.GetFileName));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "Case42.Notes")), File.ReadAllBytes(backups[0]));

            // Appending one byte damages BackUp02 only. Validation must then report BackUp01
            // intact, BackUp02 corrupt and a corrupt count of 1 in the audit data.
            File.AppendAllText(backups[1], "x");
            Ui.Reply("Case File Backup Integrity Test", DialogResult.OK);
            Ui.Item(main, "toolStripValidateBackups").PerformClick();
            Ui.AllAnswered();
            Assert.Contains("BackUp01 integrity intact.", Ui.Messages[0]);
            Assert.Contains("BackUp02 appears corrupt.", Ui.Messages[0]);
            // Only the first AuditNum entries of ExistAuditData are searched.
            Assert.Contains("Corrupt Backup files: 1", string.Join("\n", CaseLib.ExistAuditData.Take(CaseLib.AuditNum)));
            Ui.Exit(main);
        }
    }
}
