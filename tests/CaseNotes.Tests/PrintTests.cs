using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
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
            DateTime before = DateTime.Now;
            CaseNotes main = LongCase();
            Ui.When("Select What to Print", f => Ui.Click(f, "OKButton"));
            Ui.When("Print", f => f.DialogResult = DialogResult.OK);
            Ui.Item(main, "printToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            Assert.Contains("Case data sent to printer:\nPDF", Ui.Find<RichTextBox>(main, "AuditRTF").Text);
            Ui.Exit(main);

            string printed = Pdf(before, "pdftotext", "-");
            Assert.Contains("Ledger line 1\n", printed);
            Assert.Contains("Ledger line 120", printed);
            // pdftotext ends each page with a form feed; each page shows its number at its foot.
            string[] pages = printed.Split('\f');
            Assert.True(pages.Length > 2);
            for (int n = 1; n < pages.Length; n++)
            {
                Assert.Contains("Page " + n + " of " + (pages.Length - 1), pages[n - 1]);
            }
        }

        [Fact]
        public void PreviewShowsTheCasePages()
        {
            CaseNotes main = LongCase();
            int shown = -1;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // The shown preview, not the hidden one that counts the pages before it.
                PrintPreviewDialog preview = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault(f => f.Modal);
                // Mono's preview control keeps the pages it shows in a field of its own.
                Array pages = preview == null ? null : (Array)typeof(PrintPreviewControl).GetField("page_infos", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(preview.Controls.OfType<PrintPreviewControl>().First());
                if (pages != null)
                {
                    timer.Stop();
                    shown = pages.Length;
                    preview.Close();
                }
            };
            timer.Start();
            Ui.Item(main, "printPreviewToolStripMenuItem").PerformClick();
            Assert.True(CaseLib.tPages > 1);
            Assert.Equal(CaseLib.tPages, shown);
            Ui.Exit(main);
        }

        [Fact]
        public void PageSetupChoiceIsPrinted()
        {
            DateTime before = DateTime.Now;
            CaseNotes main = LongCase();
            Ui.When("Page Setup", f =>
            {
                Ui.Find<RadioButton>(f, "radio_landscape").Checked = true;
                Ui.Click(f, "button_ok");
            });
            Ui.Item(main, "SetupToolStripMenuItem").PerformClick();
            Ui.When("Select What to Print", f => Ui.Click(f, "OKButton"));
            Ui.When("Print", f => f.DialogResult = DialogResult.OK);
            Ui.Item(main, "printToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            Ui.Exit(main);

            Match size = Regex.Match(Pdf(before, "pdfinfo", ""), @"Page size:\s+([\d.]+) x ([\d.]+)");
            Assert.True(double.Parse(size.Groups[1].Value) > double.Parse(size.Groups[2].Value));
        }

        static CaseNotes LongCase()
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), 0, false, "");
            Ui.AddNote(main, string.Join("\n", Enumerable.Range(1, 120).Select(i => "Ledger line " + i)));
            return main;
        }

        // What tool says of the first PDF that the PDF printer wrote after the given time.
        static string Pdf(DateTime after, string tool, string args)
        {
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            string pdf = null;
            for (int i = 0; i < 60 && pdf == null; i++)
            {
                Thread.Sleep(500);
                pdf = Directory.Exists(pdfs) ? Directory.GetFiles(pdfs, "*.pdf").FirstOrDefault(p => File.GetLastWriteTime(p) >= after) : null;
            }
            Assert.NotNull(pdf);
            Thread.Sleep(1000);
            Process run = Process.Start(new ProcessStartInfo(tool, "\"" + pdf + "\" " + args) { RedirectStandardOutput = true, UseShellExecute = false });
            string output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            return output;
        }
    }
}
