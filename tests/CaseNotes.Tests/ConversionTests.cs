/*
 * Writes a format-2 case file byte by byte, then opens it to check the conversion dialog.
 * Accepting the conversion must give a verified case with a format-3 .Plain copy and data version
 * "NT". The old note and audit entry must be kept, and later notes must be added and saved.
 * Cancelling must leave the file byte-for-byte unchanged and open nothing. A second open after a
 * cancel must show the conversion dialog again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CaseLibrary;
using Xunit;

namespace CaseNotes.Tests
{
    public class ConversionTests
    {
        // A case file of format version 2, laid out as ../shared/case-file-format.md describes it.
        static void WriteOldCase(string file)
        {
            string note = "03/15/2007 10:20:30\nFound the ledger.";
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // After the marker come a version byte of 2, a further byte of 1 and two DateTime
            // values in their ToBinary form.
            bw.Write(CaseLib.ByteString("cnote"));
            bw.Write((byte)2);
            bw.Write((byte)1);
            bw.Write(new DateTime(2007, 3, 15).ToBinary());
            bw.Write(new DateTime(2007, 3, 15).ToBinary());
            // BinaryWriter writes each of these ten metadata strings with a length prefix.
            foreach (string s in new[] { "Old fraud case", "1", "0", "", "", "", "", "1", "Case Name/Number", "OF-1" })
            {
                bw.Write(s);
            }
            // Flush ensures the MemoryStream holds every byte written so far. The GetMd5 value
            // therefore covers the marker, the header and the metadata.
            bw.Flush();
            bw.Write(CaseLib.GetMd5(ms.ToArray()));
            // The note record is the "N1" tag, the note text and the note's own hash.
            bw.Write("N1");
            bw.Write(note);
            bw.Write(CaseLib.GetMd5(note));
            // The audit record is the "A1" tag and seven bytes, then the entry text and its hash.
            // After conversion, the seven bytes must show as the time asserted in
            // OldCaseIsConvertedSavedAndReopened.
            bw.Write("A1");
            bw.Write(new byte[] { 3, 15, 20, 7, 10, 20, 30 });
            bw.Write("Case file created.");
            bw.Write(CaseLib.GetMd5("Case file created."));
            bw.Flush();
            // The closing hash covers every byte before it, including the section hashes.
            bw.Write(CaseLib.GetMd5(ms.ToArray()));
            File.WriteAllBytes(file, ms.ToArray());
        }

        [Fact]
        public void OldCaseIsConvertedSavedAndReopened()
        {
            string dir = Ui.NewFolder();
            string file = Path.Combine(dir, "Old.Notes");
            WriteOldCase(file);
            Ui.When("Case File Conversion", f => Ui.Click(f, "OKButton"));
            CaseNotes main = Ui.Start(file);
            Ui.AllAnswered();
            Assert.Equal("Your Case File has verified correctly.", Ui.Status(main));
            Assert.Equal("NT", CaseLib.DataVersion);
            // Byte 5 of the .Plain copy is expected to be 3 for the converted case, where
            // WriteOldCase wrote 2.
            Assert.Equal(3, File.ReadAllBytes(Path.Combine(dir, "Old.Plain"))[5]);
            Ui.AddNote(main, "Ledger sent to the lab.");
            Ui.Exit(main);

            main = Ui.Start(file);
            Assert.Equal("Your Case File has verified correctly.", Ui.Status(main));
            string audit = Ui.Find<RichTextBox>(main, "AuditRTF").Text;
            // The converted audit entry is expected to show its time, a line break and then its
            // text.
            Assert.Contains(Convert.ToString(new DateTime(2007, 3, 15, 10, 20, 30)) + "\nCase file created.", audit);
            Assert.Contains("Found the ledger.", Ui.Find<RichTextBox>(main, "caseTextBox").Text);
            Assert.Contains("Ledger sent to the lab.", Ui.Find<RichTextBox>(main, "caseTextBox").Text);
            Ui.Exit(main);
        }

        [Fact]
        public void CancelledConversionLeavesTheFileAndOpensNothing()
        {
            string dir = Ui.NewFolder();
            string file = Path.Combine(dir, "Old.Notes");
            WriteOldCase(file);
            byte[] old = File.ReadAllBytes(file);
            Ui.When("Case File Conversion", f => f.CancelButton.PerformClick());
            CaseNotes main = Ui.Start(file);
            Ui.AllAnswered();
            Assert.Null(CaseLib.CaseFile);
            Assert.False(File.Exists(Path.Combine(dir, "Old.Plain")));
            Assert.False(Ui.Tabs(main).Visible);
            Assert.Equal("", Ui.Status(main));
            Ui.Exit(main);
            Assert.Equal(old, File.ReadAllBytes(file));

            Ui.When("Case File Conversion", f => f.CancelButton.PerformClick());
            main = Ui.Start(file);
            Ui.AllAnswered();
            Ui.Exit(main);
        }
    }
}
