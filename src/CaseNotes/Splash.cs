/*
 * Shows a borderless white window, centred on the screen, with the program name and
 * CaseLib.AppVersion on two lines. The static current field remembers the latest instance, so
 * Fadeout can close it without holding a reference. Fadeout clears the field, so a second call
 * does nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using CaseLibrary;

namespace CaseNotes
{
    // Shown by Main before the main window; the CaseNotes constructor closes it.
    public class Splash : Form
    {
        private static Splash current;

        public Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(320, 120);
            BackColor = Color.White;
            Label name = new Label();
            name.Dock = DockStyle.Fill;
            name.TextAlign = ContentAlignment.MiddleCenter;
            name.Font = new Font("Arial", 14F, FontStyle.Bold);
            name.Text = "Forensic CaseNotes\nversion " + CaseLib.AppVersion;
            Controls.Add(name);
            // If a second Splash is built, only the newest one is tracked and closed by Fadeout.
            current = this;
        }

        public static void Fadeout()
        {
            if (current != null)
            {
                current.Close();
                current = null;
            }
        }
    }
}
