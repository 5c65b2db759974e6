/*
 * Checks the Find dialog against the case view and a user tab. FindDialog locates the open Find
 * window by its title, because the menu or toolbar click shows it without returning it. The first
 * test steps through two matches, then checks the messages for an empty search and for no further
 * match. The second test checks that a user tab is read-only while the dialog is open and editable
 * after it closes.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CaseNotes.Tests
{
    public class FindTests
    {
        static Form FindDialog()
        {
            // DoEvents handles pending window messages before the search. Last returns the most
            // recently listed "Find" form, and it throws if there is none.
            Application.DoEvents();
            return Application.OpenForms.Cast<Form>().Last(f => f.Text == "Find");
        }

        [Fact]
        public void FindsEachMatchInTurnThenSaysNotFound()
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), 0, false, "");
            Ui.AddNote(main, "The window was open.");
            Ui.AddNote(main, "The window was shut.");
            RichTextBox view = Ui.Find<RichTextBox>(main, "caseTextBox");
            Ui.Item(main, "FindtoolStripMenuItem").PerformClick();
            Form find = FindDialog();

            Ui.Reply("Find", DialogResult.OK);
            // A search with the box still empty is expected to give the "Type the text" message.
            Ui.Click(find, "FindNextButton");
            Ui.Set(find, "FindBox", "window");
            // Each of the two notes contains "window" once. The first click selects the first
            // match, the second click selects the last match, and a third click reports "was not
            // found".
            Ui.Click(find, "FindNextButton");
            Assert.Equal(view.Text.IndexOf("window"), view.SelectionStart);
            Ui.Click(find, "FindNextButton");
            Assert.Equal(view.Text.LastIndexOf("window"), view.SelectionStart);
            Assert.Equal("window", view.SelectedText);
            Ui.Reply("Find", DialogResult.OK);
            Ui.Click(find, "FindNextButton");
            Ui.AllAnswered();
            Assert.Contains("Type the text", Ui.Messages[0]);
            Assert.Contains("was not found", Ui.Messages[1]);
            find.Close();
            // The case notes view stays read-only after the dialog closes, unlike the user tab in
            // the next test.
            Assert.True(view.ReadOnly);
            Ui.Exit(main);
        }

        [Fact]
        public void UserTabIsEditableAfterTheSearch()
        {
            string dir = Ui.NewFolder();
            CaseNotes main = Ui.Start();
            Ui.NewCase(main, Path.Combine(dir, "Case42.Notes"), 1, false, "");
            // Tab index 1 is the first user tab, whose box is RTF0.
            Ui.Tabs(main).SelectedIndex = 1;
            RichTextBox tab = Ui.Find<RichTextBox>(main, "RTF0");
            Ui.Item(main, "FindStripButton").PerformClick();
            Assert.True(tab.ReadOnly);
            FindDialog().Close();
            Assert.False(tab.ReadOnly);
            Ui.Exit(main);
        }
    }
}
