/*
 * Rewrites the .Plain working copy of an old-format case in the current layout. It needs OpenCase
 * to have run first, because it takes the offset of the metadata hash from CaseMetaData[13,0]. The
 * header and metadata bytes are kept except that the version byte becomes 3. Both hashes are
 * recomputed, and the dates in audit records are re-encoded.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CaseLibrary;

namespace CaseNotes
{
    // Brings a case file of the old format (version 2, seven-byte audit dates) to the current one.
    public class Conversion : Form
    {
        public Conversion()
        {
            Dialogs.Frame(this, "Case File Conversion", FormStartPosition.CenterParent);
            ClientSize = new Size(360, 110);
            Label info = new Label();
            info.SetBounds(10, 10, 340, 55);
            info.Text = "This case file is in the format of CaseNotes 2.0 to 2.7.\n" +
                "It will be brought to the current format.";
            Controls.Add(info);
            Dialogs.AddOkCancel(this, 190, 75, new EventHandler(OK_Click));
        }

        private void OK_Click(object sender, EventArgs e)
        {
            string plain = CaseLib.CaseFile + ".Plain";
            byte[] data = File.ReadAllBytes(plain);
            int md5start = Convert.ToInt32(CaseLib.CaseMetaData[13, 0]);
            // The version is set before copying and hashing, so the new metadata hash covers
            // version 3. The block keeps its length, so [13,0] stays correct.
            data[5] = 3;
            BinaryReader br = new BinaryReader(new MemoryStream(data));
            MemoryStream converted = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(converted);
            bw.Write(data, 0, md5start);
            bw.Write(Case.HashOf(data, md5start));
            // Skips the old 33-byte metadata hash.
            br.BaseStream.Position = md5start + 33;
            // Stops before the old end hash, which is replaced below.
            while (br.BaseStream.Position < data.Length - 33)
            {
                string marker = br.ReadString();
                if (marker == "A1")
                {
                    bw.Write(marker);
                    // The seven old date bytes pass through both ConvertDate overloads and are
                    // written in the current form.
                    bw.Write(CaseLib.ConvertDate(CaseLib.ConvertDate(br.ReadBytes(7))));
                    bw.Write(br.ReadString());
                    bw.Write(br.ReadString());
                }
                else if (marker == "N1")
                {
                    bw.Write(marker);
                    bw.Write(br.ReadString());
                    bw.Write(br.ReadString());
                }
                else if (marker == "T1" || marker == "T2" || marker == "T3" || marker == "T4" || marker == "C1")
                {
                    bw.Write(marker);
                    bw.Write(br.ReadString());
                }
            }
            bw.Flush();
            // The new end hash covers every converted byte before it.
            bw.Write(CaseLib.GetMd5(converted.ToArray()));
            File.WriteAllBytes(plain, converted.ToArray());
            DialogResult = DialogResult.OK;
        }
    }
}
