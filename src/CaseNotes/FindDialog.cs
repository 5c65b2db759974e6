/*
 * Searches the given RichTextBox forward from the end of its selection, selecting and scrolling to
 * each match. When the text end is reached it reports no match instead of wrapping to the start.
 * On closing, it makes the box editable again if the box's name starts with RTF.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CaseNotes
{
    // Finds text in the rich-text box of the selected tab, one match at a time.
    public class FindDialog : Form
    {
        private readonly RichTextBox box;
        private TextBox FindBox = new TextBox();

        public FindDialog(RichTextBox box)
        {
            this.box = box;
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 70);
            FindBox.Name = "FindBox";
            FindBox.SetBounds(10, 10, 310, 23);
            Button next = new Button();
            next.Name = "FindNextButton";
            next.Text = "Find next";
            next.SetBounds(160, 40, 75, 23);
            next.Click += new EventHandler(FindNext_Click);
            Button close = new Button();
            close.Text = "Close";
            close.SetBounds(245, 40, 75, 23);
            close.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { FindBox, next, close });
            // Enter runs the search again, so repeated presses step through the matches.
            AcceptButton = next;
        }

        private void FindNext_Click(object sender, EventArgs e)
        {
            if (FindBox.Text == "")
            {
                MessageBox.Show("Type the text to find.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Starting after the current selection moves past the last match; with 4 characters
            // selected from 10, the search begins at 14.
            int from = box.SelectionStart + box.SelectionLength;
            // At the end of the text Find is not called and -1 stands for no match, so the search
            // never wraps to the top.
            int found = from < box.TextLength ? box.Find(FindBox.Text, from, RichTextBoxFinds.None) : -1;
            if (found < 0)
            {
                MessageBox.Show("\"" + FindBox.Text + "\" was not found.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            box.Select(found, FindBox.Text.Length);
            box.ScrollToCaret();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A user tab was editable before the search; the case view and audit log stay read-only.
            if (box.Name.StartsWith("RTF"))
            {
                box.ReadOnly = false;
            }
            base.OnFormClosed(e);
        }
    }
}
