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
        // Lines are laid out one at a time: libgdiplus counts too many lines into a rectangle.
        public static bool Print(RichTextBox box, ref int charFrom, PrintPageEventArgs e, bool thinking)
        {
            string text = box.Text;
            Font font = box.Font;
            Rectangle area = e.MarginBounds;
            float lineHeight = font.GetHeight(e.Graphics);
            int lines = (int)(area.Height / lineHeight) - 2;
            float top = area.Top;
            // On a printer page (not a 96 dpi preview image) libgdiplus draws text in points and leaves
            // out the scale from the page's hundredths of an inch that it gives all other drawing.
            // Its pages share one Graphics, so the scale is set anew on each.
            if (!thinking && Type.GetType("Mono.Runtime") != null && e.Graphics.DpiX != 96)
            {
                e.Graphics.ResetTransform();
                e.Graphics.ScaleTransform(0.72f, 0.72f);
            }
            if (charFrom == 0)
            {
                page = 0;
            }
            page++;

            for (int n = 0; n < lines && charFrom < text.Length; n++)
            {
                int end = text.IndexOf('\n', charFrom);
                string line = text.Substring(charFrom, (end < 0 ? text.Length : end) - charFrom);
                int chars, rows;
                e.Graphics.MeasureString(line, font, new SizeF(area.Width, lineHeight), StringFormat.GenericTypographic, out chars, out rows);
                // A line wider than the page goes on in the next line, at least one character on.
                line = line.Substring(0, line.Length == 0 ? 0 : Math.Max(1, Math.Min(chars, line.Length)));
                if (!thinking)
                {
                    e.Graphics.DrawString(line, font, Brushes.Black, area.Left, top + n * lineHeight, StringFormat.GenericTypographic);
                }
                charFrom += line.Length;
                if (charFrom == end)
                {
                    charFrom++;
                }
            }

            if (thinking)
            {
                CaseLib.tPages++;
            }
            else
            {
                e.Graphics.DrawString("Page " + page + " of " + CaseLib.tPages, font, Brushes.Black, area.Left, area.Bottom - lineHeight);
            }
            return charFrom < text.Length;
        }
    }
}
