/*
 * Prints and previews cases made through the main window and checks the results: the audit log's
 * line, the PDFs the printer writes into the PDF folder under HOME, the page count the preview
 * shows, and the orientation chosen in Page Setup. Tests build a case with LongCase and queue
 * dialog answers with Ui.When before clicking the menu item that opens those dialogs. Pdfs waits
 * for the folder to settle, and Run then reads each PDF with pdftotext or pdfinfo.
 */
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
                // With PrintC cleared, pressing OK leads to no printing: Tabs2Print stays null and
                // the audit log gets no printer line.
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
        // Each ticked part is one print job, and so one PDF.
        [Fact]
        public void TickedPartsPrintToThePdfPrinter()
        {
            // Only PDFs written after this moment count, so files left in the folder by earlier
            // runs are ignored.
            DateTime before = DateTime.Now;
            CaseNotes main = LongCase(1);
            RichTextBox tab = Ui.Find<RichTextBox>(main, "RTF0");
            // Text goes into the first user tab, RTF0, so that the tab's print job has something
            // to look for.
            tab.SelectedText = "Witness list";
            Ui.When("Select What to Print", f =>
            {
                Ui.Find<CheckBox>(f, "Print1").Checked = true;
                Ui.Find<CheckBox>(f, "PrintA").Checked = true;
                Ui.Click(f, "OKButton");
            });
            // The Print dialog opens after the selection dialog, so its step is queued second.
            Ui.When("Print", f => f.AcceptButton.PerformClick());
            Ui.Item(main, "printToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            Assert.Contains("Case data sent to printer:\nPDF", Ui.Find<RichTextBox>(main, "AuditRTF").Text);
            Ui.Exit(main);

            // Three jobs are expected, oldest first. From the assertions below, they are the notes
            // holding the ledger lines, then the tab text, then the audit log.
            string[] printed = Pdfs(before, 3).Select(p => Run("pdftotext", p, "-")).ToArray();
            Assert.Equal(3, printed.Length);
            Assert.Contains("Ledger line 1\n", printed[0]);
            Assert.Contains("Ledger line 120", printed[0]);
            Assert.Contains("Witness list", printed[1]);
            Assert.Contains("Case file created.", printed[2]);
            // pdftotext ends each page with a form feed; each page shows its number at its foot.
            string[] pages = printed[0].Split('\f');
            // The 120 ledger lines need more than one page. The piece after the last form feed is
            // not a page, so with 3 pages Split gives 4 pieces and the loop checks "Page 1 of 3"
            // through "Page 3 of 3".
            Assert.True(pages.Length > 2);
            for (int n = 1; n < pages.Length; n++)
            {
                Assert.Contains("Page " + n + " of " + (pages.Length - 1), pages[n - 1]);
            }
        }

        [Fact]
        public void PreviewShowsTheCasePages()
        {
            CaseNotes main = LongCase(0);
            // Stays -1 unless the timer finds the preview's pages.
            int shown = -1;
            // The preview is modal and PerformClick blocks until it closes, so a timer on this
            // thread reads the pages and closes the preview.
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
            // tPages must exceed one, and the shown preview must hold the same number of pages.
            Assert.True(CaseLib.tPages > 1);
            Assert.Equal(CaseLib.tPages, shown);
            Ui.Exit(main);
        }

        [Fact]
        public void PageSetupChoiceIsPrinted()
        {
            DateTime before = DateTime.Now;
            CaseNotes main = LongCase(0);
            // The Wide line only fits across the page once landscape is chosen.
            Ui.AddNote(main, Wide);
            Ui.When("Page Setup", f =>
            {
                Ui.Find<RadioButton>(f, "radio_landscape").Checked = true;
                Ui.Click(f, "button_ok");
            });
            Ui.Item(main, "SetupToolStripMenuItem").PerformClick();
            // OK with the default selection prints a single job.
            Ui.When("Select What to Print", f => Ui.Click(f, "OKButton"));
            Ui.When("Print", f => f.AcceptButton.PerformClick());
            Ui.Item(main, "printToolStripMenuItem").PerformClick();
            Ui.AllAnswered();
            Ui.Exit(main);

            string pdf = Pdfs(before, 1).Single();
            Match size = Regex.Match(Run("pdfinfo", pdf, ""), @"Page size:\s+([\d.]+) x ([\d.]+)");
            // A page width greater than its height means the landscape choice reached the printer.
            Assert.True(double.Parse(size.Groups[1].Value) > double.Parse(size.Groups[2].Value));
            // A line wider than a portrait page, narrower than a landscape one, is printed whole.
            Assert.Contains(Wide, Run("pdftotext", pdf, "-"));
        }

        const string Wide = "Ledger summary: the ledger lists one hundred and twenty lines, all of them checked one by one against the bank's own monthly statements";

        static CaseNotes LongCase(int tabs)
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), tabs, false, "");
            Ui.AddNote(main, string.Join("\n", Enumerable.Range(1, 120).Select(i => "Ledger line " + i)));
            return main;
        }

        // The PDFs that the PDF printer wrote after the given time, oldest first, once it has
        // written at least count of them and then no more for two seconds.
        static string[] Pdfs(DateTime after, int count)
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            string[] pdfs = new string[0];
            // Polls every half second for at most 60 rounds, about 30 seconds. The loop stops
            // early once count files exist and the count has not changed for four polls. With
            // count 3 and files appearing at polls 2, 3 and 5, quiet reaches 4 at poll 9. On
            // timeout it returns whatever it found, and the callers check the count.
            for (int i = 0, quiet = 0; i < 60 && (pdfs.Length < count || quiet < 4); i++)
            {
                Thread.Sleep(500);
                // A missing folder counts as no files, and sorting by write time puts the oldest
                // first.
                string[] now = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf").Where(p => File.GetLastWriteTime(p) >= after).OrderBy(File.GetLastWriteTime).ToArray() : new string[0];
                quiet = now.Length == pdfs.Length ? quiet + 1 : 0;
                pdfs = now;
            }
            return pdfs;
        }

        static string Run(string tool, string pdf, string args)
        {
            // The PDF path is quoted and followed by args. With "-", pdftotext writes its text to
            // standard output, which is captured here.
            Process run = Process.Start(new ProcessStartInfo(tool, "\"" + pdf + "\" " + args) { RedirectStandardOutput = true, UseShellExecute = false });
            // Output is read to the end before waiting, so a full output pipe cannot stall the
            // tool.
            string output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            return output;
        }
    }
}
