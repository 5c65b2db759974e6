/*
 * Drives the CaseNotes main form through the Ui helper calls and checks its behaviour. The tests
 * cover new cases, reopening, password protection, metadata edits, tamper detection and refused
 * input in the new-case dialog. The last test calls CaseLib's Encrypt, Decrypt and IsNumeric
 * directly. CaseLib's members are static, so each assertion reads whatever the most recently
 * opened case left there. Each test exits the form before it starts it again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CaseLibrary;
using Xunit;

namespace CaseNotes.Tests
{
    public class CaseTests
    {
        [Fact]
        public void NewCaseIsWrittenShownAndSaved()
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), 2, false, "");

            Assert.EndsWith("Case42.Notes", main.Text);
            // The expected tab count is two more than the third NewCase argument: 2 gives 4 here,
            // and 1 gives 3 in the next test.
            Assert.Equal(4, Ui.Tabs(main).TabCount);
            RichTextBox view = Ui.Find<RichTextBox>(main, "caseTextBox");
            Assert.Contains("CN-42", view.Text);
            // The first character of the case view is expected to be bold and underlined.
            view.Select(0, 1);
            Assert.Equal(FontStyle.Bold | FontStyle.Underline, view.SelectionFont.Style);
            // An unprotected case file is expected to start with the marker "cnote", the same
            // marker that WriteOldCase in ConversionTests writes first.
            Assert.StartsWith("cnote", File.ReadAllText(Path.Combine(dir, "Case42.Notes")));
            Assert.Contains("Case file created.", Ui.Find<RichTextBox>(main, "AuditRTF").Text);
            Ui.Exit(main);
            // No .Plain file is expected to remain beside the case once the form has exited.
            Assert.False(File.Exists(Path.Combine(dir, "Case42.Plain")));
        }

        [Fact]
        public void CaseOpensFromTheCommandLineAndVerifies()
        {
            string dir = Ui.NewFolder();
            string file = Path.Combine(dir, "Case42.Notes");
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, file, 1, false, "");
            Ui.AddNote(main, "Saw the broken window.");
            Ui.Exit(main);

            // The second start, given the file path, must show the title, a metadata value, the
            // tab count and the note saved by the first run. The metadata value at CaseMetaData[2,
            // 1] is the one the edit dialog's ValueBox1 sets.
            main = Ui.Start(file);
            Assert.Equal("Your Case File has verified correctly.", Ui.Status(main));
            Assert.Equal("Burglary at 5 Elm Street", CaseLib.CaseTabTitle);
            Assert.Equal("J. Smith", CaseLib.CaseMetaData[2, 1]);
            Assert.Equal(3, Ui.Tabs(main).TabCount);
            Assert.Contains("Saw the broken window.", Ui.Find<RichTextBox>(main, "caseTextBox").Text);
            Ui.Exit(main);
        }

        [Fact]
        public void EncryptedCaseNeedsItsPassword()
        {
            string dir = Ui.NewFolder();
            string file = Path.Combine(dir, "Secret.Notes");
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, file, 2, true, "s3cret");
            Ui.Exit(main);
            // The fourth NewCase argument is the rich-text flag, as NoteTests passes its rich
            // value there. The fifth is the password, so this file must not begin with the plain
            // marker's prefix.
            Assert.False(File.ReadAllText(file).StartsWith("cnot"));

            // The first reopen answers the password dialog wrongly. The test then expects a
            // message, no open CaseFile and no .Plain copy.
            Ui.When("Case File Password", f => { Ui.Set(f, "PasswordBox", "wrong"); f.AcceptButton.PerformClick(); });
            Ui.Reply("Open Case File", DialogResult.OK);
            main = Ui.Start(file);
            Ui.AllAnswered();
            Assert.Contains("password is wrong", Ui.Messages[0]);
            Assert.Null(CaseLib.CaseFile);
            Assert.False(File.Exists(Path.Combine(dir, "Secret.Plain")));

            Ui.Exit(main);
            Ui.When("Case File Password", f => { Ui.Set(f, "PasswordBox", "s3cret"); f.AcceptButton.PerformClick(); });
            main = Ui.Start(file);
            Ui.AllAnswered();
            Assert.Equal("Your Case File has verified correctly.", Ui.Status(main));
            // "NR" is expected for this case, which was created with the rich flag set.
            // ConversionTests expects "NT" for its converted plain case.
            Assert.Equal("NR", CaseLib.DataVersion);
            Assert.Equal(4, Ui.Tabs(main).TabCount);
            Ui.Exit(main);
        }

        [Fact]
        public void EditedMetadataIsShownSavedAndReopened()
        {
            string dir = Ui.NewFolder();
            string file = Path.Combine(dir, "Case42.Notes");
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, file, 0, false, "");
            Ui.When("Edit Case Metadata", f =>
            {
                // ValueBox1 lands in CaseMetaData[2, 1], and StatusBox index 3 is expected to read
                // "Complete" in the reopened view.
                Ui.Set(f, "TitleBox", "Arson at the mill");
                Ui.Set(f, "ValueBox1", "A. Jones");
                Ui.Find<ComboBox>(f, "StatusBox").SelectedIndex = 3;
                Ui.Click(f, "OKButton");
            });
            Ui.Item(main, "caseNotesToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            // The "*" on the first tab's title marks changes not yet saved.
            Assert.EndsWith("*", Ui.Tabs(main).TabPages[0].Text);
            // The view shows the title in upper case, while CaseTabTitle keeps it as typed.
            Assert.Contains("ARSON AT THE MILL", Ui.Find<RichTextBox>(main, "caseTextBox").Text);
            Ui.Item(main, "saveToolStripMenuItem").PerformClick();
            Ui.Exit(main);

            main = Ui.Start(file);
            Assert.Equal("Your Case File has verified correctly.", Ui.Status(main));
            Assert.Equal("Arson at the mill", CaseLib.CaseTabTitle);
            Assert.Equal("A. Jones", CaseLib.CaseMetaData[2, 1]);
            Assert.Contains("Complete", Ui.Find<RichTextBox>(main, "caseTextBox").Text);
            Assert.Contains("Case metadata edited.", Ui.Find<RichTextBox>(main, "AuditRTF").Text);
            Ui.Exit(main);
        }

        [Theory]
        [InlineData("Saw the broken window.", "Your Case Note Data has been altered.")]
        [InlineData("Case file created.", "Your Case Audit Log has been altered.")]
        [InlineData("Burglary at 5 Elm Street", "Your Case Metadata has been altered.")]
        [InlineData(null, "Your Case File has been altered.")]
        public void AlteredCaseIsReported(string altered, string warning)
        {
            string dir = Ui.NewFolder();
            string file = Path.Combine(dir, "Case42.Notes");
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, file, 0, false, "");
            Ui.AddNote(main, "Saw the broken window.");
            Ui.Exit(main);

            // Reads the file as ASCII and changes one byte in place: the first byte of the altered
            // text, or the last byte of the file when altered is null. A '0' becomes '1' and any
            // other byte becomes '0', so the byte always changes. For example, the 'S' of the note
            // becomes '0'. IndexOf finds the first occurrence, so each string must first appear in
            // the section that the matching warning names.
            byte[] data = File.ReadAllBytes(file);
            string text = Encoding.ASCII.GetString(data);
            int at = altered == null ? data.Length - 1 : text.IndexOf(altered);
            data[at] = (byte)(data[at] == (byte)'0' ? '1' : '0');
            File.WriteAllBytes(file, data);

            // Only note and audit alterations are expected to raise the "Tamper Warning!" box.
            // Metadata and whole-file alterations are reported only in the status text and the
            // audit log.
            if (altered != null && altered != "Burglary at 5 Elm Street")
            {
                Ui.Reply("Tamper Warning!", DialogResult.OK);
            }
            main = Ui.Start(file);
            Ui.AllAnswered();
            Assert.Equal(warning, Ui.Status(main));
            // Whichever section is damaged, RetVal is expected to be "nomatch" and the audit log
            // records the detection.
            Assert.Equal("nomatch", CaseLib.RetVal);
            Assert.Contains("alterations detected on file open", Ui.Find<RichTextBox>(main, "AuditRTF").Text);
            Ui.Exit(main);
        }

        [Fact]
        public void EmptyCaseNameDifferingPasswordsAndMissingFolderAreRefused()
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.When("Create a New Case", f =>
            {
                // Each OK click clears the previous problem and adds the next one: no case name,
                // then differing passwords, then a missing folder. The dialog must stay open after
                // all three. Messages[0] to [2] check the replies in that same order.
                Ui.Set(f, "FileBox", Path.Combine(dir, "Refused.Notes"));
                Ui.Click(f, "OKButton");
                Ui.Set(f, "ValueBox0", "CN-7");
                Ui.Set(f, "PassBox", "one");
                Ui.Set(f, "Pass2Box", "two");
                Ui.Click(f, "OKButton");
                Ui.Set(f, "Pass2Box", "one");
                Ui.Set(f, "FileBox", Path.Combine(dir, "no-such-folder", "Refused.Notes"));
                Ui.Click(f, "OKButton");
                Assert.True(f.Visible);
                Ui.Click(f, "CancelButton");
            });
            Ui.Reply("Create a New Case", DialogResult.OK);
            Ui.Reply("Create a New Case", DialogResult.OK);
            Ui.Reply("Create a New Case", DialogResult.OK);
            Ui.Item(main, "newToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            Assert.Contains("case name or number", Ui.Messages[0]);
            Assert.Contains("passwords differ", Ui.Messages[1]);
            Assert.Contains("folder", Ui.Messages[2]);
            // After the cancel, RetVal is "fail", no Refused file exists and the tabs stay hidden.
            Assert.Equal("fail", CaseLib.RetVal);
            Assert.Empty(Directory.GetFiles(dir, "Refused.*"));
            Assert.False(Ui.Tabs(main).Visible);
            Ui.Exit(main);
        }

        [Fact]
        public void LibraryEncryptionRoundTripsAndNumbersAreRecognised()
        {
            Assert.Equal("case note", CaseLib.Decrypt(CaseLib.Encrypt("case note", "pw"), "pw"));
            byte[] clear = { 1, 2, 3, 250 };
            Assert.Equal(clear, CaseLib.Decrypt(CaseLib.Encrypt(clear, "pw"), "pw"));
            // Only the first four bytes are compared, because the encrypted output can be longer
            // than the clear bytes.
            Assert.NotEqual(clear, CaseLib.Encrypt(clear, "pw").Take(4).ToArray());
            Assert.True(CaseLib.IsNumeric("10"));
            Assert.False(CaseLib.IsNumeric("ten"));
            Assert.False(CaseLib.IsNumeric(null));
        }
    }
}
