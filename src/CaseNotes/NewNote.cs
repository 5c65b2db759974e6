/*
 * Collects one note in a rich or plain box, chosen by CaseLib.DataVersion. On OK it stamps the
 * note with the current date and time and leaves the result in CaseLib.NewNoteData. That field is
 * cleared when the dialog is built, so a cancelled dialog leaves null for the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CaseLibrary;

namespace CaseNotes
{
    // Takes a new contemporaneous note: OK puts it in CaseLib.NewNoteData as the case file stores it.
    public class NewNote : Form
    {
        private TextBoxBase NoteBox;

        public NewNote()
        {
            Text = "New Contemporaneous Note";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 360);
            CaseLib.NewNoteData = null;
            if (CaseLib.DataVersion == "NR")
            {
                NoteBox = new RichTextBox();
            }
            else
            {
                NoteBox = new TextBox();
                NoteBox.Multiline = true;
                ((TextBox)NoteBox).ScrollBars = ScrollBars.Vertical;
            }
            NoteBox.Name = "NoteBox";
            // NoteSize must parse as Int16; Prefs accepts only positive whole numbers for it.
            NoteBox.Font = new Font(CaseLib.NoteFont, Convert.ToInt16(CaseLib.NoteSize));
            NoteBox.SetBounds(10, 10, 500, 305);
            NoteBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button ok = new Button();
            ok.Name = "OKButton";
            ok.Text = "OK";
            ok.SetBounds(350, 325, 75, 25);
            ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ok.Click += new EventHandler(OK_Click);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(435, 325, 75, 25);
            cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.AddRange(new Control[] { NoteBox, ok, cancel });
            // No AcceptButton is set, so Enter adds a line to the note instead of pressing OK.
            CancelButton = cancel;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            if (NoteBox.Text.Trim() == "")
            {
                MessageBox.Show("An empty note is not saved.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The note's first line is the date and time it was entered.
            string header = Convert.ToString(DateTime.Now) + "\n";
            if (NoteBox is RichTextBox)
            {
                RichTextBox note = (RichTextBox)NoteBox;
                // Inserting at position 0 keeps the note's own formatting, and Rtf then holds the
                // header and body together.
                note.Select(0, 0);
                note.SelectedText = header;
                CaseLib.NewNoteData = note.Rtf;
            }
            else
            {
                // Plain notes use \n line ends and finish with one, so "a\r\nb" is stored as the
                // header, "a\nb" and a closing "\n".
                CaseLib.NewNoteData = header + NoteBox.Text.Replace("\r\n", "\n") + "\n";
            }
            DialogResult = DialogResult.OK;
        }
    }
}
