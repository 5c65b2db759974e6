/*
 * Shows the case folder, two font names with their sizes, and the backup flag from CaseLib, and
 * lets the user change them. On OK it checks that the folder exists and that both sizes are valid
 * before copying anything back. Only when both checks pass are the CaseLib fields set and the file
 * at Program.IniFile rewritten as name=value lines, after which IniExists is set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CaseLibrary;

namespace CaseNotes
{
    // Edits the settings that CaseLib keeps under "Configuration data" and writes the settings file.
    public class Prefs : Form
    {
        private TextBox DefPathBox = new TextBox();
        private ComboBox MetaFontBox = new ComboBox();
        private TextBox MetaSizeBox = new TextBox();
        private ComboBox NoteFontBox = new ComboBox();
        private TextBox NoteSizeBox = new TextBox();
        private CheckBox MakeBackupBox = new CheckBox();

        public Prefs()
        {
            Dialogs.Frame(this, "CaseNotes Preferences", FormStartPosition.CenterScreen);
            ClientSize = new Size(420, 210);

            // Each caption sits 3 pixels below its box's top so the text lines up; the Browse
            // button is added beside this first row.
            AddRow("Case folder", DefPathBox, "DefPathBox", 10, 230);
            Button browse = new Button();
            browse.Text = "Browse...";
            browse.SetBounds(340, 10, 70, 23);
            browse.Click += new EventHandler(Browse_Click);
            AddRow("Metadata font", MetaFontBox, "MetaFontBox", 40, 200);
            AddRow("Metadata size", MetaSizeBox, "MetaSizeBox", 70, 50);
            AddRow("Note font", NoteFontBox, "NoteFontBox", 100, 200);
            AddRow("Note size", NoteSizeBox, "NoteSizeBox", 130, 50);
            MakeBackupBox.Name = "MakeBackupBox";
            MakeBackupBox.Text = "Make backups when saving";
            MakeBackupBox.SetBounds(105, 155, 200, 20);
            Controls.AddRange(new Control[] { browse, MakeBackupBox });
            Dialogs.AddOkCancel(this, 250, 180, new EventHandler(OK_Click));

            // Both lists offer every installed font family. The current names are set as Text
            // afterwards, so they show even when not in the list.
            foreach (FontFamily family in FontFamily.Families)
            {
                MetaFontBox.Items.Add(family.Name);
                NoteFontBox.Items.Add(family.Name);
            }
            DefPathBox.Text = CaseLib.DefPath;
            MetaFontBox.Text = CaseLib.MetaFont;
            MetaSizeBox.Text = CaseLib.MetaSize;
            NoteFontBox.Text = CaseLib.NoteFont;
            NoteSizeBox.Text = CaseLib.NoteSize;
            MakeBackupBox.Checked = CaseLib.MakeBackup;
        }

        private void AddRow(string label, Control box, string name, int top, int width)
        {
            Label caption = new Label();
            caption.Text = label;
            caption.SetBounds(10, top + 3, 95, 20);
            box.Name = name;
            box.SetBounds(105, top, width, 23);
            Controls.Add(caption);
            Controls.Add(box);
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog browser = new FolderBrowserDialog();
            browser.SelectedPath = DefPathBox.Text;
            if (browser.ShowDialog() == DialogResult.OK)
            {
                DefPathBox.Text = browser.SelectedPath;
            }
        }

        private static bool IsSize(string size)
        {
            // Sizes are read with Convert.ToInt16, so only whole numbers are taken.
            short value;
            // Rejects zero, negatives, decimals and anything over 32767, so "10.5", "0" and
            // "40000" all fail.
            return Int16.TryParse(size, out value) && value > 0;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // Only the folder's existence is checked; the font names are taken as typed.
            if (!Directory.Exists(DefPathBox.Text))
            {
                MessageBox.Show("The folder " + DefPathBox.Text + " does not exist.", "CaseNotes Preferences",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (!IsSize(MetaSizeBox.Text) || !IsSize(NoteSizeBox.Text))
            {
                MessageBox.Show("Font sizes must be whole numbers.", "CaseNotes Preferences",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // These lines run only after both checks pass, so a refused dialog leaves CaseLib
            // unchanged.
            CaseLib.DefPath = DefPathBox.Text;
            CaseLib.MetaFont = MetaFontBox.Text;
            CaseLib.MetaSize = MetaSizeBox.Text;
            CaseLib.NoteFont = NoteFontBox.Text;
            CaseLib.NoteSize = NoteSizeBox.Text;
            CaseLib.MakeBackup = MakeBackupBox.Checked;
            // Overwrites the whole file each time, in a fixed key order, with MakeBackup written
            // as True or False.
            File.WriteAllLines(Program.IniFile, new string[] {
                "DefPath=" + CaseLib.DefPath, "MetaFont=" + CaseLib.MetaFont, "MetaSize=" + CaseLib.MetaSize,
                "NoteFont=" + CaseLib.NoteFont, "NoteSize=" + CaseLib.NoteSize, "MakeBackup=" + CaseLib.MakeBackup });
            CaseLib.IniExists = true;
            DialogResult = DialogResult.OK;
        }
    }
}
