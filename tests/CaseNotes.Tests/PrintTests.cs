using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CaseLibrary;
using Xunit;

namespace CaseNotes.Tests
{
    public class PrintTests
    {
        [Fact]
        public void NothingTickedPrintsNothing()
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), 1, false, "");
            Ui.When("Select What to Print", f =>
            {
                Ui.Find<CheckBox>(f, "PrintC").Checked = false;
                Ui.Click(f, "OKButton");
            });
            Ui.Item(main, "printToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            Assert.Null(CaseLib.Tabs2Print);
            Assert.DoesNotContain("sent to printer", Ui.Find<RichTextBox>(main, "AuditRTF").Text);
            Ui.Exit(main);
        }

        // The printer's stand-in is CUPS with the cups-pdf printer "PDF", the default printer.
        [Fact]
        public void CaseViewPrintsToThePdfPrinter()
        {
            string dir = Ui.NewFolder();
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(pdfs);
            DateTime before = DateTime.Now;
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), 0, false, "");
            Ui.AddNote(main, string.Join("\n", Enumerable.Range(1, 120).Select(i => "Ledger line " + i)));
            Ui.When("Select What to Print", f => Ui.Click(f, "OKButton"));
            Ui.When("Print", f => f.DialogResult = DialogResult.OK);
            Ui.Item(main, "printToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            Assert.Contains("Case data sent to printer:\nPDF", Ui.Find<RichTextBox>(main, "AuditRTF").Text);
            Ui.Exit(main);

            string pdf = null;
            for (int i = 0; i < 60 && pdf == null; i++)
            {
                Thread.Sleep(500);
                pdf = Directory.GetFiles(pdfs, "*.pdf").FirstOrDefault(p => File.GetLastWriteTime(p) >= before);
            }
            Assert.NotNull(pdf);
            Thread.Sleep(1000);
            Process text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string printed = text.StandardOutput.ReadToEnd();
            text.WaitForExit();
            Assert.Contains("Ledger line 1", printed);
            Assert.Contains("Ledger line 120", printed);
        }
    }
}
