using System.IO;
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
            Assert.Equal(4, Ui.Tabs(main).TabCount);
            Assert.Contains("CN-42", Ui.Find<RichTextBox>(main, "caseTextBox").Text);
            byte[] saved = File.ReadAllBytes(Path.Combine(dir, "Case42.Notes"));
            Assert.Equal("cnote", CaseLib.ByteString(new byte[] { saved[0], saved[1], saved[2], saved[3], saved[4] }));
            Assert.Contains("Case file created.", Ui.Text(Ui.Tabs(main).TabPages[3]));
            Ui.Exit(main);
            Assert.False(File.Exists(Path.Combine(dir, "Case42.Plain")));
        }
    }
}
