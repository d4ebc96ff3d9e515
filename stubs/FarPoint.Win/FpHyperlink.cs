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
        public Color LinkColor { get; set; }
        public Image Picture { get; set; }
        public object VerticalAlignment { get; set; }
        public bool Visited { get; set; }
        public Color VisitedLinkColor { get; set; }

        /// <summary>
        /// 0 when the point is on the link text as the alignments place it in the rectangle, else -1.
        /// </summary>
        public static int IsPointInLink(Graphics g, int x, int y, Rectangle clientRectangle, string link, Font font, object horizontalAlignment, object verticalAlignment, object linkAreas, Image picture)
        {
            Size size = TextRenderer.MeasureText(g, link ?? "", font);
            int left = horizontalAlignment is CellHorizontalAlignment h && h != CellHorizontalAlignment.Left && h != CellHorizontalAlignment.General
                ? clientRectangle.Right - (h == CellHorizontalAlignment.Center ? (clientRectangle.Width + size.Width) / 2 : size.Width) : clientRectangle.Left;
            int top = verticalAlignment is CellVerticalAlignment v && v != CellVerticalAlignment.Bottom && v != CellVerticalAlignment.General
                ? clientRectangle.Top + (v == CellVerticalAlignment.Center ? (clientRectangle.Height - size.Height) / 2 : 0) : clientRectangle.Bottom - size.Height;
            return new Rectangle(left, top, size.Width, size.Height).Contains(x, y) ? 0 : -1;
        }

        protected virtual void OnPaint(PaintEventArgs e, object val)
        {
        }
    }
}
