/*
 * Builds a dialog with one check box for each printable part of the open case, stacked 25 pixels
 * apart: the case notes first, then one box for each user tab, then the audit log. Each box is
 * paired with a code at the same index in codes. The number of user tabs and their titles come
 * from CaseLib.CaseMetaData, so that data must be loaded before the dialog is built. OK_Click
 * reads the boxes in order, so the codes in Tabs2Print always run notes, tabs, audit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CaseLibrary;

namespace CaseNotes
{
    // Picks the parts of the case to print; OK sets CaseLib.Tabs2Print to their codes.
    public class PrintSelector : Form
    {
        private CheckBox[] parts;
        private string[] codes;

        public PrintSelector()
        {
            Dialogs.Frame(this, "Select What to Print", FormStartPosition.CenterParent);
            // The titles array below has four entries, so this layout expects no more than four
            // user tabs.
            int tabs = Convert.ToInt16(CaseLib.CaseMetaData[14, 0]);
            string[] titles = { CaseLib.CaseMetaData[15, 0], CaseLib.CaseMetaData[15, 1], CaseLib.CaseMetaData[16, 0], CaseLib.CaseMetaData[16, 1] };
            parts = new CheckBox[tabs + 2];
            codes = new string[tabs + 2];
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = new CheckBox();
                parts[i].SetBounds(10, 10 + i * 25, 260, 20);
                // With two user tabs the codes are "C", "1", "2", "A". Checking the notes, tab 2
                // and the audit log then gives "C2A".
                codes[i] = i == 0 ? "C" : i == parts.Length - 1 ? "A" : Convert.ToString(i);
                parts[i].Text = i == 0 ? "Case notes" : i == parts.Length - 1 ? "Audit log" : titles[i - 1];
                parts[i].Name = "Print" + codes[i];
                Controls.Add(parts[i]);
            }
            parts[0].Checked = true;
            // The buttons sit just under the last box. For four boxes, top is 15 + 100 = 115 and
            // the client height is 148.
            int top = 15 + parts.Length * 25;
            Dialogs.AddOkCancel(this, 110, top, new EventHandler(OK_Click));
            ClientSize = new Size(280, top + 33);
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // Appending to null in C# yields the appended string, so the first checked code starts
            // the list. If nothing is checked, Tabs2Print stays null.
            CaseLib.Tabs2Print = null;
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Checked)
                {
                    CaseLib.Tabs2Print += codes[i];
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
