// Stand-in for the FarPoint grid's hyperlink control: shows a link text and tells whether a point is on it.
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace FarPoint.Win
{
    public class FpHyperlink : Control
    {
        public object HorizontalAlignment { get; set; }
        public string Link { get; set; }
        public object LinkAreas { get; set; }
        public Color LinkColor { get; set; } = Color.Blue;
        public Image Picture { get; set; }
        public object VerticalAlignment { get; set; }
        public bool Visited { get; set; }
        public Color VisitedLinkColor { get; set; } = Color.Purple;

        /// <summary>
        /// 0 when the point is on the link text as the alignments place it in the rectangle, else -1.
        /// </summary>
        public static int IsPointInLink(Graphics g, int x, int y, Rectangle clientRectangle, string link, Font font, object horizontalAlignment, object verticalAlignment, object linkAreas, Image picture)
        {
            return LinkBounds(g, clientRectangle, link, font, horizontalAlignment, verticalAlignment).Contains(x, y) ? 0 : -1;
        }

        /// <summary>
        /// Where the text lies in the rectangle less a margin (as a cell's text): General puts it left and at the bottom.
        /// </summary>
        private static Rectangle LinkBounds(Graphics g, Rectangle r, string link, Font font, object horizontalAlignment, object verticalAlignment)
        {
            r = Rectangle.Inflate(r, -2, -1);
            Size size = TextRenderer.MeasureText(g, link ?? "", font, r.Size, TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
            int left = horizontalAlignment is CellHorizontalAlignment h && h != CellHorizontalAlignment.Left && h != CellHorizontalAlignment.General
                ? r.Right - (h == CellHorizontalAlignment.Center ? (r.Width + size.Width) / 2 : size.Width) : r.Left;
            int top = verticalAlignment is CellVerticalAlignment v && v != CellVerticalAlignment.Bottom && v != CellVerticalAlignment.General
                ? r.Top + (v == CellVerticalAlignment.Center ? (r.Height - size.Height) / 2 : 0) : r.Bottom - size.Height;
            return new Rectangle(left, top, size.Width, size.Height);
        }

        /// <summary>
        /// Draws the link text underlined where IsPointInLink finds it.
        /// </summary>
        internal static void DrawLink(Graphics g, Rectangle r, string link, Font font, Color color, object horizontalAlignment, object verticalAlignment)
        {
            using (Font underlined = new Font(font, font.Style | FontStyle.Underline))
            {
                TextRenderer.DrawText(g, link ?? "", underlined, LinkBounds(g, r, link, font, horizontalAlignment, verticalAlignment), color, TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
            }
        }

        /// <summary>
        /// Passes a click the grid received on the cell on to the control.
        /// </summary>
        internal void ClickAt(MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            DrawLink(e.Graphics, ClientRectangle, string.IsNullOrEmpty(Text) ? Link : Text, Font, Visited ? VisitedLinkColor : LinkColor, HorizontalAlignment, VerticalAlignment);
            OnPaint(e, Link);
        }

        /// <summary>
        /// Lets a derived link paint over the text for the value.
        /// </summary>
        protected virtual void OnPaint(PaintEventArgs e, object val)
        {
        }
    }
}
