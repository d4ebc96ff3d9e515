// Stand-in for the FarPoint grid's drawing namespace: paints cells, borders, headers, tabs and the selection of an FpSpread.
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread.Drawing
{
    public static class SpreadPainter
    {
        internal static readonly GeneralCellType General = new GeneralCellType();

        /// <summary>
        /// How the grid shows a cell: its alignments, font and fore colour.
        /// </summary>
        internal static Appearance AppearanceOf(Cell cell)
        {
            return new Appearance
            {
                HorizontalAlignment = cell.HorizontalAlignment,
                VerticalAlignment = cell.VerticalAlignment,
                Font = cell.Font,
                ForeColor = cell.ForeColor
            };
        }

        /// <summary>
        /// The cell's back colour, grid lines, text (through its cell type; a link as FpHyperlink draws it), the
        /// selection's tint and the note indicator.
        /// </summary>
        internal static void PaintCell(Graphics g, SheetView sheet, int row, int column, Rectangle r, bool selected)
        {
            Cell cell = sheet.Cells[row, column];
            if (!cell.BackColor.IsEmpty)
            {
                using (Brush back = new SolidBrush(cell.BackColor))
                {
                    g.FillRectangle(back, r);
                }
            }
            if (sheet.VerticalGridLine?.Type == GridLineType.Flat)
            {
                g.DrawLine(Pens.LightGray, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            }
            if (sheet.HorizontalGridLine?.Type == GridLineType.Flat)
            {
                g.DrawLine(Pens.LightGray, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            }
            Rectangle text = Rectangle.Inflate(r, -2, -1);
            ICellType type = cell.CellType ?? General;
            if (type is HyperLinkCellType link)
            {
                Font font = cell.Font ?? Control.DefaultFont;
                using (Font zoomed = new Font(font.FontFamily, font.Size * sheet.ZoomFactor, font.Style))
                {
                    FpHyperlink.DrawLink(g, r, string.IsNullOrEmpty(link.Text) ? link.Link : link.Text, zoomed,
                        link.LinkColor.IsEmpty ? Color.Blue : link.LinkColor, cell.HorizontalAlignment, cell.VerticalAlignment);
                }
            }
            else if (type is BaseCellType painter)
            {
                object value = sheet.GetText(row, column) == "" ? null : sheet.GetValue(row, column);
                painter.PaintCell(g, text, AppearanceOf(cell), value, selected, sheet.Protect && cell.Locked, sheet.ZoomFactor);
            }
            if (selected)
            {
                using (Brush tint = new SolidBrush(Color.FromArgb(60, sheet.SelectionBackColor.IsEmpty ? SystemColors.Highlight : sheet.SelectionBackColor)))
                {
                    g.FillRectangle(tint, r);
                }
            }
            if (sheet.GetNote(row, column) != "" && cell.NoteStyle != NoteStyle.Hidden)
            {
                Size size = cell.NoteIndicatorSize;
                g.FillPolygon(Brushes.Red, new[] { new Point(r.Right - 1 - size.Width, r.Top), new Point(r.Right - 1, r.Top), new Point(r.Right - 1, r.Top + size.Height) });
            }
        }

        /// <summary>
        /// The drawn sides of a ComplexBorder, each on the cell's edge; a Double side as two lines.
        /// </summary>
        internal static void PaintBorder(Graphics g, Rectangle r, IBorder border)
        {
            if (border is ComplexBorder b)
            {
                Line(g, b.Left, r.Left, r.Top, r.Left, r.Bottom - 1);
                Line(g, b.Top, r.Left, r.Top, r.Right - 1, r.Top);
                Line(g, b.Right, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                Line(g, b.Bottom, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            }
        }

        private static void Line(Graphics g, ComplexBorderSide side, int x1, int y1, int x2, int y2)
        {
            // A Double side: thin lines a pixel to each side of the edge.
            int gap = side.Style == ComplexBorderSideStyle.Double ? 1 : 0, dx = x1 == x2 ? gap : 0, dy = y1 == y2 ? gap : 0;
            if (side.Draw)
            {
                using (Pen pen = new Pen(side.Color, gap == 1 ? 1 : side.Width) { DashStyle = side.DashStyle })
                {
                    g.DrawLine(pen, x1 - dx, y1 - dy, x2 - dx, y2 - dy);
                    g.DrawLine(pen, x1 + dx, y1 + dy, x2 + dx, y2 + dy);
                }
            }
        }

        /// <summary>
        /// The selected block's outline inside its cells, with the fill handle at its bottom right when drag fill is on.
        /// </summary>
        internal static void PaintSelection(Graphics g, Rectangle r, bool fillHandle)
        {
            using (Pen pen = new Pen(SystemColors.Highlight, 2))
            {
                g.DrawRectangle(pen, r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
            }
            if (fillHandle)
            {
                g.FillRectangle(SystemBrushes.Highlight, r.Right - 4, r.Bottom - 4, 6, 6);
            }
        }

        internal static void PaintHeader(Graphics g, Rectangle r, string text, Font font, bool selected)
        {
            g.FillRectangle(selected ? Brushes.LightSteelBlue : SystemBrushes.Control, r);
            g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
            TextRenderer.DrawText(g, text, font, r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// A sheet's tab; the active one's name in bold.
        /// </summary>
        internal static void PaintTab(Graphics g, Rectangle r, string text, Font font, Color back, bool active)
        {
            using (Brush brush = new SolidBrush(back))
            using (Font name = new Font(font, active ? FontStyle.Bold : FontStyle.Regular))
            {
                g.FillRectangle(brush, r);
                g.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                TextRenderer.DrawText(g, text, name, r, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
