using System.Drawing;
using System.IO;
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
    }
}
