/*
 * Shows a fixed-size About dialog with the program name and CaseLib.AppVersion. Its OK button
 * carries DialogResult.OK and is the accept button, so a click or Enter closes the dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using CaseLibrary;

namespace CaseNotes
{
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Dialogs.Frame(this, "About CaseNotes", FormStartPosition.CenterParent);
            ClientSize = new Size(300, 110);
            Label about = new Label();
            about.Name = "AboutText";
            about.SetBounds(10, 10, 280, 50);
            about.TextAlign = ContentAlignment.MiddleCenter;
            // The \n in the label text puts the version on a second line.
            about.Text = "Forensic CaseNotes\nversion " + CaseLib.AppVersion;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(112, 72, 75, 25);
            Controls.AddRange(new Control[] { about, ok });
            AcceptButton = ok;
        }
    }
}
