using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using CaseLibrary;

namespace NoFlicker
{
    // A RichTextBox that skips its paint messages while _Paint is false, so that long
    // updates don't flicker, and that prints its text a page at a time.
    public class NoFlickerRTF : RichTextBox
    {
        public static bool _Paint = true;
        private const int WM_PAINT = 0x000F;
        private static int page;

        // Mono's RichTextBox.SelectAll selects nothing; selecting the whole text works on both.
        public new void SelectAll()
        {
            Select(0, TextLength);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT && !_Paint)
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        // Lays out the box's text from charFrom inside the page margins, one page a call, and
        // advances charFrom. The measuring pass (thinking) only counts the pages in
        // CaseLib.tPages; the printing pass draws the page and "Page n of N" at its foot.
        public static bool Print(RichTextBox box, ref int charFrom, PrintPageEventArgs e, bool thinking)
        {
            string text = box.Text;
            Font font = box.Font;
            Rectangle area = e.MarginBounds;
            int footer = font.Height * 2;
            RectangleF body = new RectangleF(area.Left, area.Top, area.Width, area.Height - footer);
            int chars, lines;
            if (charFrom == 0)
            {
                page = 0;
            }
            page++;

            string rest = text.Substring(Math.Min(charFrom, text.Length));
            e.Graphics.MeasureString(rest, font, body.Size, StringFormat.GenericTypographic, out chars, out lines);
            if (thinking)
            {
                CaseLib.tPages++;
            }
            else
            {
                e.Graphics.DrawString(rest.Substring(0, chars), font, Brushes.Black, body, StringFormat.GenericTypographic);
                string foot = "Page " + page + " of " + CaseLib.tPages;
                e.Graphics.DrawString(foot, font, Brushes.Black, area.Left, area.Bottom - font.Height);
            }
            // A page that holds no character at all still moves on, so a job always ends.
            charFrom += Math.Max(chars, 1);
            return charFrom < text.Length;
        }
    }
}
