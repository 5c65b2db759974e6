/*
 * Creates, opens and edits case files. Their content moves between the .Notes file on disk, a
 * .Plain working copy beside it, and the static fields of CaseLib. Opening reads the header, the
 * metadata strings and the tagged records into CaseLib, and it checks two MD5 strings: one after
 * the metadata and one in the last 33 bytes. It also stores the offset of the metadata hash in
 * CaseMetaData[13,0], which editing and Conversion use to find the records. Saving rebuilds the
 * metadata block, writes its hash, keeps what followed the old hash, and appends an audit entry to
 * .Plain.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CaseLibrary;

namespace CaseNotes
{
    // The case dialog. "New" creates a case file, "Edit" changes the open case's metadata, and
    // "Existing" is never shown: its constructor opens a case file (args[0], or one the user picks)
    // and fills CaseLib as ../shared/case-file-format.md lays it out.
    public class Case : Form
    {
        /// <summary>
        /// A status is stored in CaseMetaData[13,1] as its index in this array, so "Pending" is
        /// stored as "2".
        /// </summary>
        private static readonly string[] Statuses = { "Initiated", "In Progress", "Pending", "Complete" };
        // The CaseMetaData cells stored as strings after CaseTabTitle, in the file's order.
        private static readonly int[][] MetaCells = new int[][] { new[] { 13, 1 }, new[] { 14, 0 }, new[] { 15, 0 }, new[] { 15, 1 }, new[] { 16, 0 }, new[] { 16, 1 }, new[] { 0, 0 } };
        /// <summary>
        /// The mode is "New", "Edit" or "Existing". It decides whether controls are built, which
        /// checks OK_Click makes, and whether Cancel reports failure.
        /// </summary>
        private readonly string mode;
        private TextBox TitleBox = new TextBox();
        /// <summary>
        /// Dialog row i maps to CaseMetaData[i+1,0] (label) and CaseMetaData[i+1,1] (value); row 0
        /// of that array holds the row count instead.
        /// </summary>
        private TextBox[] LabelBoxes = new TextBox[10];
        private TextBox[] ValueBoxes = new TextBox[10];
        private ComboBox StatusBox = new ComboBox();
        private NumericUpDown TabCountBox = new NumericUpDown();
        /// <summary>
        /// The titles map in order to CaseMetaData[15,0], [15,1], [16,0] and [16,1].
        /// </summary>
        private TextBox[] TabTitleBoxes = new TextBox[4];
        private CheckBox RichBox = new CheckBox();
        private TextBox PassBox = new TextBox();
        private TextBox Pass2Box = new TextBox();
        private TextBox FileBox = new TextBox();

        public Case(string mode, string[] args)
        {
            this.mode = mode;
            // Existing mode builds no controls: OpenCase does all the work and leaves the outcome
            // in CaseLib.RetVal.
            if (mode == "Existing")
            {
                OpenCase(args[0]);
                return;
            }

            Dialogs.Frame(this, mode == "New" ? "Create a New Case" : "Edit Case Metadata", FormStartPosition.CenterParent);
            ClientSize = new Size(560, 530);

            AddLabel("Case heading", 10, 13);
            Place(TitleBox, "TitleBox", 110, 10, 440);
            AddLabel("Label", 10, 43);
            AddLabel("Value", 180, 43);
            for (int i = 0; i < LabelBoxes.Length; i++)
            {
                // Rows sit 25 pixels apart, starting at 63, so the tenth row is at 288, just above
                // the status row at 315.
                LabelBoxes[i] = Place(new TextBox(), "LabelBox" + i, 10, 63 + i * 25, 160);
                ValueBoxes[i] = Place(new TextBox(), "ValueBox" + i, 180, 63 + i * 25, 370);
            }
            // This row's value is the one that OK_Click requires.
            LabelBoxes[0].Text = "Case Name/Number";
            AddLabel("Status", 10, 318);
            Place(StatusBox, "StatusBox", 110, 315, 150);
            StatusBox.DropDownStyle = ComboBoxStyle.DropDownList;
            StatusBox.Items.AddRange(Statuses);
            StatusBox.SelectedIndex = 0;
            AddLabel("User tabs", 10, 348);
            Place(TabCountBox, "TabCountBox", 110, 345, 50);
            // Caps the count at the four title boxes, so a case has 0 to 4 user tabs.
            TabCountBox.Maximum = TabTitleBoxes.Length;
            for (int i = 0; i < TabTitleBoxes.Length; i++)
            {
                TabTitleBoxes[i] = Place(new TextBox(), "TabTitleBox" + i, 10 + i * 137, 375, 130);
                TabTitleBoxes[i].Text = "User Tab " + (i + 1);
            }
            Place(RichBox, "RichBox", 10, 405, 300);
            RichBox.Text = "Rich-text notes";
            AddLabel("Password", 10, 438);
            Place(PassBox, "PassBox", 110, 435, 150).UseSystemPasswordChar = true;
            AddLabel("Again", 280, 438);
            Place(Pass2Box, "Pass2Box", 340, 435, 150).UseSystemPasswordChar = true;
            AddLabel("Case file", 10, 468);
            Place(FileBox, "FileBox", 110, 465, 360);
            Button browse = Place(new Button(), "BrowseButton", 480, 464, 70);
            browse.Text = "Browse...";
            browse.Click += new EventHandler(Browse_Click);
            Button ok = Place(new Button(), "OKButton", 390, 500, 75);
            ok.Text = "OK";
            ok.Click += new EventHandler(OK_Click);
            Button cancel = Place(new Button(), "CancelButton", 475, 500, 75);
            cancel.Text = "Cancel";
            cancel.Click += new EventHandler(Cancel_Click);
            AcceptButton = ok;
            CancelButton = cancel;

            if (mode == "Edit")
            {
                // Only the heading, the rows and the status change once the tabs exist.
                TitleBox.Text = CaseLib.CaseTabTitle;
                // CaseMetaData[0,0] holds the number of label/value rows, as OK_Click wrote it or
                // OpenCase read it.
                for (int i = 1; i <= Convert.ToInt16(CaseLib.CaseMetaData[0, 0]); i++)
                {
                    LabelBoxes[i - 1].Text = CaseLib.CaseMetaData[i, 0];
                    ValueBoxes[i - 1].Text = CaseLib.CaseMetaData[i, 1];
                }
                StatusBox.SelectedIndex = Convert.ToInt16(CaseLib.CaseMetaData[13, 1]);
                TabCountBox.Value = Convert.ToInt16(CaseLib.CaseMetaData[14, 0]);
                TabTitleBoxes[0].Text = CaseLib.CaseMetaData[15, 0];
                TabTitleBoxes[1].Text = CaseLib.CaseMetaData[15, 1];
                TabTitleBoxes[2].Text = CaseLib.CaseMetaData[16, 0];
                TabTitleBoxes[3].Text = CaseLib.CaseMetaData[16, 1];
                // Only NR counts as rich text; both NT and OT leave the box unchecked.
                RichBox.Checked = CaseLib.DataVersion == "NR";
                FileBox.Text = CaseLib.CaseFile + ".Notes";
                // OK_Click in Edit mode never reads these controls, so they are locked and only
                // show values that cannot change here.
                foreach (Control fixedOne in new Control[] { TabCountBox, RichBox, PassBox, Pass2Box, FileBox, browse })
                {
                    fixedOne.Enabled = false;
                }
                foreach (TextBox title in TabTitleBoxes)
                {
                    title.Enabled = false;
                }
            }
        }

        private void AddLabel(string text, int left, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(left, top, 95, 20);
            Controls.Add(label);
        }

        /// <summary>
        /// Every control placed this way gets a height of 23 and is returned as its own type, so
        /// callers can keep setting properties on the same line.
        /// </summary>
        private T Place<T>(T control, string name, int left, int top, int width) where T : Control
        {
            control.Name = name;
            control.SetBounds(left, top, width, 23);
            Controls.Add(control);
            return control;
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "Case files (*.Notes)|*.Notes";
            save.InitialDirectory = CaseLib.DefPath;
            // Suggests the case name or number as the file name.
            save.FileName = ValueBoxes[0].Text;
            if (save.ShowDialog() == DialogResult.OK)
            {
                FileBox.Text = save.FileName;
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            // Only New reports failure through RetVal; cancelling Edit leaves the open case's
            // RetVal as it was.
            if (mode == "New")
            {
                CaseLib.RetVal = "fail";
            }
            DialogResult = DialogResult.Cancel;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            string refusal = null;
            // The checks run in order and only the first failure is shown. The file checks apply
            // only to New, because Edit keeps the existing file.
            if (ValueBoxes[0].Text.Trim() == "")
            {
                refusal = "The case name or number (the value of the first row) is required.";
            }
            else if (mode == "New" && PassBox.Text != Pass2Box.Text)
            {
                refusal = "The two passwords differ.";
            }
            else if (mode == "New" && FileBox.Text.Trim() == "")
            {
                refusal = "Choose the name and place of the case file.";
            }
            else if (mode == "New" && !Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(FileBox.Text.Trim()))))
            {
                // GetFullPath resolves a relative name against the current directory before its
                // folder is tested.
                refusal = "The folder of the case file does not exist.";
            }
            if (refusal != null)
            {
                MessageBox.Show(refusal, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            byte[] prefix, rest;
            if (mode == "New")
            {
                // Starting from empty CaseLib data keeps anything from a previously open case out
                // of the new file.
                CaseLib.ClearCaseData();
                CaseLib.ClearMetaArray();
                string file = FileBox.Text.Trim();
                // CaseFile is kept without an extension because .Plain and .Notes are appended to
                // it. For example, "X12.Notes" becomes "X12", while a name typed without .Notes is
                // kept whole.
                CaseLib.CaseFile = file.EndsWith(".Notes") ? file.Substring(0, file.Length - 6) : file;
                // An empty password is stored as null, and only a non-null FilePass leads to
                // Encrypt below.
                CaseLib.FilePass = PassBox.Text == "" ? null : PassBox.Text;
                CaseLib.DataVersion = RichBox.Checked ? "NR" : "NT";
                int tabs = (int)TabCountBox.Value;
                CaseLib.CaseMetaData[14, 0] = Convert.ToString(tabs);
                // Titles beyond the chosen count are stored as empty strings; with two tabs,
                // [16,0] and [16,1] are empty.
                CaseLib.CaseMetaData[15, 0] = tabs > 0 ? TabTitleBoxes[0].Text : "";
                CaseLib.CaseMetaData[15, 1] = tabs > 1 ? TabTitleBoxes[1].Text : "";
                CaseLib.CaseMetaData[16, 0] = tabs > 2 ? TabTitleBoxes[2].Text : "";
                CaseLib.CaseMetaData[16, 1] = tabs > 3 ? TabTitleBoxes[3].Text : "";

                // The time is converted once to a long, so the header and both date cells carry
                // the same moment.
                long now = CaseLib.ConvertDate(Convert.ToString(DateTime.Now));
                CaseLib.CaseMetaData[11, 0] = CaseLib.ConvertDate(now);
                CaseLib.CaseMetaData[11, 1] = CaseLib.CaseMetaData[11, 0];
                // A new case starts with 0 in the byte after the version, and [12,0] mirrors it.
                CaseLib.CaseMetaData[12, 0] = "0";
                // Builds a 23-byte header: 5 ID bytes, the version byte 3, the byte 0, and two
                // 8-byte copies of now.
                MemoryStream head = new MemoryStream();
                BinaryWriter hw = new BinaryWriter(head);
                hw.Write(CaseLib.ByteString(RichBox.Checked ? "cnotr" : "cnote"));
                hw.Write((byte)3);
                hw.Write((byte)0);
                hw.Write(now);
                hw.Write(now);
                prefix = head.ToArray();
                // A new file has no records to carry over.
                rest = new byte[0];
            }
            else
            {
                // The ID, version, note count and dates stay; the strings after them are new.
                byte[] old = File.ReadAllBytes(CaseLib.CaseFile + ".Plain");
                // CaseMetaData[13,0] is where the old metadata hash starts; adding the 33 bytes
                // that hash takes gives the first record.
                int after = Convert.ToInt32(CaseLib.CaseMetaData[13, 0]) + 33;
                // The header is 5 + 1 + 1 + 8 + 8 = 23 bytes and is copied unchanged.
                prefix = new byte[23];
                Array.Copy(old, prefix, prefix.Length);
                // Everything after the old metadata hash is carried over, including whatever ends
                // the file.
                rest = new byte[old.Length - after];
                Array.Copy(old, after, rest, 0, rest.Length);
            }

            CaseLib.CaseTabTitle = TitleBox.Text;
            CaseLib.CaseMetaData[13, 1] = Convert.ToString(StatusBox.SelectedIndex);
            // rows becomes the last filled row, and at least 1. With rows 1 and 4 filled it is 4,
            // and rows 2 and 3 are stored as empty strings.
            int rows = 1;
            for (int i = 0; i < LabelBoxes.Length; i++)
            {
                if (LabelBoxes[i].Text != "" || ValueBoxes[i].Text != "")
                {
                    rows = i + 1;
                }
            }
            CaseLib.CaseMetaData[0, 0] = Convert.ToString(rows);
            for (int i = 1; i <= LabelBoxes.Length; i++)
            {
                // Cells past rows are set to null; they are never written, because the writing
                // loop below stops at rows.
                CaseLib.CaseMetaData[i, 0] = i <= rows ? LabelBoxes[i - 1].Text : null;
                CaseLib.CaseMetaData[i, 1] = i <= rows ? ValueBoxes[i - 1].Text : null;
            }

            // The metadata block, its hash, then the records that were there.
            MemoryStream plain = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(plain);
            // Write(byte[]) writes raw bytes with no length prefix, unlike the string writes after
            // it.
            bw.Write(prefix);
            bw.Write(CaseLib.CaseTabTitle);
            foreach (int[] cell in MetaCells)
            {
                bw.Write(CaseLib.CaseMetaData[cell[0], cell[1]]);
            }
            for (int i = 1; i <= rows; i++)
            {
                bw.Write(CaseLib.CaseMetaData[i, 0]);
                bw.Write(CaseLib.CaseMetaData[i, 1]);
            }
            // Flushing before reading Length makes the offset count every byte written so far.
            // That offset, kept in [13,0], is where the new metadata hash begins.
            bw.Flush();
            CaseLib.CaseMetaData[13, 0] = Convert.ToString(plain.Length);
            // The hash covers everything written before it, header included.
            bw.Write(CaseLib.GetMd5(plain.ToArray()));
            bw.Write(rest);
            // The .Plain file is replaced whole, then opened again in append mode for the audit
            // entry.
            File.WriteAllBytes(CaseLib.CaseFile + ".Plain", plain.ToArray());

            using (BinaryWriter audit = new BinaryWriter(new FileStream(CaseLib.CaseFile + ".Plain", FileMode.Append)))
            {
                CaseLib.WriteAudit(audit, mode == "New" ? "Case file created." : "Case metadata edited.");
            }
            if (mode == "New")
            {
                // SaveChanges encrypts only when the .Notes file already exists.
                if (CaseLib.FilePass != null)
                {
                    File.Delete(CaseLib.CaseFile + ".Notes");
                    CaseLib.Encrypt(CaseLib.CaseFile + ".Plain", CaseLib.CaseFile + ".Notes", CaseLib.FilePass);
                }
                // TabsMade false and RetVal "match" are the same state that OpenCase leaves after
                // a good open.
                CaseLib.TabsMade = false;
                CaseLib.RetVal = "match";
            }
            else
            {
                // Edit writes only .Plain, so the case is marked dirty here rather than encrypted.
                CaseLib.CaseFileDirty = true;
            }
            DialogResult = DialogResult.OK;
        }

        private static bool IsCaseFile(string file)
        {
            // Reads the first 5 bytes. A shorter file leaves the rest as zero, which fails both
            // comparisons below.
            byte[] id = new byte[5];
            using (FileStream fs = File.OpenRead(file))
            {
                fs.Read(id, 0, 5);
            }
            string text = CaseLib.ByteString(id);
            // Only these two IDs mark an unencrypted case file; OpenCase treats any other start as
            // encrypted.
            return text == "cnote" || text == "cnotr";
        }

        // The MD5 string of the first length bytes of data.
        internal static string HashOf(byte[] data, int length)
        {
            byte[] head = new byte[length];
            Array.Copy(data, head, length);
            return CaseLib.GetMd5(head);
        }

        private static string AskPassword(string file)
        {
            Form prompt = new Form();
            prompt.Text = "Case File Password";
            prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
            prompt.StartPosition = FormStartPosition.CenterScreen;
            prompt.ClientSize = new Size(300, 95);
            Label label = new Label();
            label.Text = "Password for " + Path.GetFileName(file);
            label.SetBounds(10, 10, 280, 20);
            TextBox pass = new TextBox();
            pass.Name = "PasswordBox";
            pass.UseSystemPasswordChar = true;
            pass.SetBounds(10, 32, 280, 23);
            prompt.Controls.AddRange(new Control[] { label, pass });
            // With no handler, OK simply closes the prompt with DialogResult.OK, and Enter presses
            // it.
            Dialogs.AddOkCancel(prompt, 130, 62, null);
            // A null result means the user cancelled.
            return prompt.ShowDialog() == DialogResult.OK ? pass.Text : null;
        }

        private void OpenCase(string file)
        {
            CaseLib.ClearCaseData();
            CaseLib.ClearMetaArray();
            // RetVal starts at "fail", so every early return below reports failure.
            CaseLib.RetVal = "fail";
            if (file == null)
            {
                OpenFileDialog open = new OpenFileDialog();
                open.Filter = "Case files (*.Notes)|*.Notes";
                open.InitialDirectory = CaseLib.DefPath;
                if (open.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                file = open.FileName;
            }
            if (!File.Exists(file))
            {
                MessageBox.Show(file + " was not found.", "Open Case File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Strips whatever extension the file has, so "X12.Notes" gives the base "X12" and the
            // working copy "X12.Plain".
            string caseFile = file.Substring(0, file.Length - Path.GetExtension(file).Length);
            string plain = caseFile + ".Plain";
            if (IsCaseFile(file))
            {
                // An unencrypted file is copied as it is, overwriting any existing .Plain.
                File.Copy(file, plain, true);
            }
            else
            {
                string pass = AskPassword(file);
                if (pass == null)
                {
                    return;
                }
                CaseLib.FilePass = pass;
                // The old working copy is removed before Decrypt writes a new one.
                File.Delete(plain);
                CaseLib.Decrypt(file, plain, pass);
                // If Decrypt cleared FilePass, or the result lacks a case ID, the password is
                // treated as wrong: the failed copy is deleted and FilePass is reset.
                if (CaseLib.FilePass == null || !IsCaseFile(plain))
                {
                    CaseLib.FilePass = null;
                    File.Delete(plain);
                    MessageBox.Show("The password is wrong, or " + file + " is not a case file.", "Open Case File",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            CaseLib.CaseFile = caseFile;
            CaseLib.TabsMade = false;

            // The header is read in the order OK_Click writes it: ID, version, one byte, then two
            // 8-byte dates.
            byte[] data = File.ReadAllBytes(plain);
            BinaryReader br = new BinaryReader(new MemoryStream(data));
            string id = CaseLib.ByteString(br.ReadBytes(5));
            // Version byte 2 gives OT whatever the ID says; otherwise the ID chooses NR or NT.
            CaseLib.DataVersion = br.ReadByte() == 2 ? "OT" : (id == "cnotr" ? "NR" : "NT");
            CaseLib.CaseMetaData[12, 0] = Convert.ToString(br.ReadByte());
            CaseLib.CaseMetaData[11, 0] = CaseLib.ConvertDate(br.ReadInt64());
            CaseLib.CaseMetaData[11, 1] = CaseLib.ConvertDate(br.ReadInt64());
            CaseLib.CaseTabTitle = br.ReadString();
            foreach (int[] cell in MetaCells)
            {
                CaseLib.CaseMetaData[cell[0], cell[1]] = br.ReadString();
            }
            // [0,0] was filled by the last MetaCells entry just above.
            for (int i = 1; i <= Convert.ToInt16(CaseLib.CaseMetaData[0, 0]); i++)
            {
                CaseLib.CaseMetaData[i, 0] = br.ReadString();
                CaseLib.CaseMetaData[i, 1] = br.ReadString();
            }
            // This offset is where the metadata hash starts. The check below uses it, and so do
            // later edits and Conversion.
            int md5start = (int)br.BaseStream.Position;
            CaseLib.CaseMetaData[13, 0] = Convert.ToString(md5start);
            // MetaValid only records the result; loading goes on either way.
            CaseLib.MetaValid = br.ReadString() == HashOf(data, md5start);

            // The records, up to the file hash in the last 33 bytes.
            int end = data.Length - 33;
            // Counts notes as they are stored into ExistNoteData.
            int notes = 0;
            Audit ad = new Audit();
            try
            {
                while (br.BaseStream.Position < end)
                {
                    // Each record starts with a marker string that decides which fields follow.
                    string marker = br.ReadString();
                    switch (marker)
                    {
                        case "N1":
                            string note = br.ReadString();
                            // Each note carries its own MD5 string. A mismatch warns and clears
                            // NoteValid, but the note is still loaded.
                            if (br.ReadString() != CaseLib.GetMd5(note))
                            {
                                MessageBox.Show("The following case note has been altered:\n" + note, "Tamper Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                CaseLib.NoteValid = false;
                            }
                            CaseLib.ExistNoteData[notes++] = note;
                            break;
                        case "A1": CaseLib.ReadAudit(br, ad, marker); break;
                        case "T1": CaseLib.ExistTab1Data = br.ReadString(); break;
                        case "T2": CaseLib.ExistTab2Data = br.ReadString(); break;
                        case "T3": CaseLib.ExistTab3Data = br.ReadString(); break;
                        case "T4": CaseLib.ExistTab4Data = br.ReadString(); break;
                        // C1 records are read and discarded.
                        case "C1": br.ReadString(); break;
                    }
                }
                // Moves to the end hash even if the record loop stopped short of it or ran past
                // it.
                br.BaseStream.Position = end;
                // The file hash covers everything before the last 33 bytes.
                CaseLib.CaseValid = br.ReadString() == HashOf(data, end);
            }
            catch (EndOfStreamException)
            {
                // A record that runs past the data marks the case invalid instead of failing the
                // open.
                CaseLib.CaseValid = false;
            }
            // Only CaseValid decides between "match" and "nomatch"; MetaValid and NoteValid stay
            // in CaseLib for the caller.
            CaseLib.RetVal = CaseLib.CaseValid ? "match" : "nomatch";
        }
    }
}
