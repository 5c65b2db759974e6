using System;
using System.Windows.Forms;

namespace CaseNotes
{
    static class Dialogs
    {
        // Gives a dialog its title, a fixed border without maximize and minimize, and its place.
        internal static void Frame(Form dialog, string title, FormStartPosition start)
        {
            dialog.Text = title;
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.StartPosition = start;
            dialog.MaximizeBox = false;
            dialog.MinimizeBox = false;
        }

        // Puts OK (named OKButton) at left, top and Cancel beside it, and makes them the dialog's
        // Enter and Escape buttons. OK runs ok, or with none closes the dialog with OK.
        internal static void AddOkCancel(Form dialog, int left, int top, EventHandler ok)
        {
            Button okButton = new Button();
            okButton.Name = "OKButton";
            okButton.Text = "OK";
            okButton.SetBounds(left, top, 75, 23);
            if (ok == null)
            {
                okButton.DialogResult = DialogResult.OK;
            }
            else
            {
                okButton.Click += ok;
            }
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(left + 85, top, 75, 23);
            dialog.Controls.AddRange(new Control[] { okButton, cancel });
            dialog.AcceptButton = okButton;
            dialog.CancelButton = cancel;
        }
    }
}
