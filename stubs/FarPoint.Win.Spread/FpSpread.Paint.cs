// Stand-in for the FarPoint grid control's drawing: where the active sheet's cells, headers, tabs and scroll bars lie, and painting them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread.Drawing;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread
    {
        /// <summary>
        /// The part of the control showing cells, between the headers and the bars.
        /// </summary>
        internal Rectangle CellArea => new Rectangle(RowHeaderWidth, ColumnHeaderHeight,
            Math.Max(0, Width - RowHeaderWidth - RightBar), Math.Max(0, Height - ColumnHeaderHeight - BottomBar));

        /// <summary>
        /// A row's height or column's width in pixels at the sheet's zoom; 0 when hidden.
        /// </summary>
        private static int LineSize(SheetView sheet, bool rows, int index)
        {
            return (rows ? sheet.GetRowVisible(index) : sheet.GetColumnVisible(index))
                ? (int)Math.Round((rows ? sheet.GetRowHeight(index) : sheet.GetColumnWidth(index)) * sheet.ZoomFactor) : 0;
        }

        private static int Sum(SheetView sheet, bool rows, int from, int to)
        {
            int sum = 0;
            for (int i = from; i < to; i++)
            {
                sum += LineSize(sheet, rows, i);
            }
            return sum;
        }

        /// <summary>
        /// The first row (column) scrolled into view, after the frozen ones.
        /// </summary>
        private static int FirstScrolled(SheetView sheet, bool rows)
        {
            return rows ? sheet.FrozenRowCount + sheet.TopRow : sheet.FrozenColumnCount + sheet.LeftColumn;
        }

        /// <summary>
        /// Where a row (column) starts from the top (left) of the cell area; negative when scrolled out.
        /// </summary>
        private static int Offset(SheetView sheet, bool rows, int index)
        {
            int frozen = rows ? sheet.FrozenRowCount : sheet.FrozenColumnCount, first = FirstScrolled(sheet, rows);
            return index < frozen ? Sum(sheet, rows, 0, index)
                : Sum(sheet, rows, 0, frozen) + (index >= first ? Sum(sheet, rows, first, index) : -Sum(sheet, rows, index, first));
        }

        /// <summary>
        /// The row (column) shown at a distance from the top (left) of the cell area; -1 past the last.
        /// </summary>
        private static int LineAt(SheetView sheet, bool rows, int position)
        {
            int frozen = rows ? sheet.FrozenRowCount : sheet.FrozenColumnCount, count = rows ? sheet.RowCount : sheet.ColumnCount;
            int frozenSize = Sum(sheet, rows, 0, frozen);
            int at = position < frozenSize ? 0 : frozenSize;
            for (int i = position < frozenSize ? 0 : FirstScrolled(sheet, rows); i < count && position >= 0; i++)
            {
                at += LineSize(sheet, rows, i);
                if (position < at)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The frozen (or the scrolled) rows (columns) that fit in the room.
        /// </summary>
        private static IEnumerable<int> Lines(SheetView sheet, bool rows, bool scrolled, int room)
        {
            int frozen = rows ? sheet.FrozenRowCount : sheet.FrozenColumnCount, count = rows ? sheet.RowCount : sheet.ColumnCount;
            int end = scrolled ? count : Math.Min(frozen, count);
            for (int i = scrolled ? FirstScrolled(sheet, rows) : 0, used = 0; i < end && used < room; used += LineSize(sheet, rows, i), i++)
            {
                yield return i;
            }
        }

        /// <summary>
        /// The rectangle of a block of cells in the control (possibly reaching outside the cell area).
        /// </summary>
        internal Rectangle CellBounds(SheetView sheet, int row, int column, int rowCount, int columnCount)
        {
            Rectangle area = CellArea;
            return new Rectangle(area.X + Offset(sheet, false, column), area.Y + Offset(sheet, true, row),
                Sum(sheet, false, column, column + columnCount), Sum(sheet, true, row, row + rowCount));
        }

        /// <summary>
        /// Where a pane (frozen or scrolled rows by frozen or scrolled columns) shows its part of the block; empty when
        /// the block has no cells in it.
        /// </summary>
        private Rectangle PaneBounds(SheetView sheet, CellRange range, bool scrolledRows, bool scrolledColumns)
        {
            int top = Math.Max(range.Row, scrolledRows ? sheet.FrozenRowCount : 0);
            int bottom = Math.Min(range.Row + range.RowCount, scrolledRows ? sheet.RowCount : sheet.FrozenRowCount);
            int left = Math.Max(range.Column, scrolledColumns ? sheet.FrozenColumnCount : 0);
            int right = Math.Min(range.Column + range.ColumnCount, scrolledColumns ? sheet.ColumnCount : sheet.FrozenColumnCount);
            return top < bottom && left < right ? CellBounds(sheet, top, left, bottom - top, right - left) : Rectangle.Empty;
        }

        /// <summary>
        /// Whether the block's bottom right cell, where its fill handle is, lies in the scrolled rows (columns).
        /// </summary>
        private static bool EndsScrolled(SheetView sheet, CellRange range, bool rows)
        {
            return rows ? range.Row + range.RowCount > sheet.FrozenRowCount : range.Column + range.ColumnCount > sheet.FrozenColumnCount;
        }

        /// <summary>
        /// The part of the cell area showing a pane.
        /// </summary>
        private Rectangle Pane(SheetView sheet, bool scrolledRows, bool scrolledColumns)
        {
            Rectangle area = CellArea;
            int height = Math.Min(area.Height, Sum(sheet, true, 0, sheet.FrozenRowCount)), width = Math.Min(area.Width, Sum(sheet, false, 0, sheet.FrozenColumnCount));
            return Rectangle.FromLTRB(scrolledColumns ? area.X + width : area.X, scrolledRows ? area.Y + height : area.Y,
                scrolledColumns ? area.Right : area.X + width, scrolledRows ? area.Bottom : area.Y + height);
        }

        /// <summary>
        /// The first selected block (whole rows or columns made concrete), else the active cell with its merged cell.
        /// </summary>
        private static CellRange Selected(SheetView sheet)
        {
            return (sheet.GetSelection(0) == null ? sheet.GetSpanCell(sheet.ActiveRow.Index, sheet.ActiveColumn.Index) : null) ?? sheet.SelectedRange();
        }

        /// <summary>
        /// The tab that inserts a sheet, after the last visible tab.
        /// </summary>
        private Rectangle InsertTabRectangle()
        {
            Rectangle strip = GetTabStripRectangle();
            int x = Enumerable.Range(0, Sheets.Count).Where(i => Sheets[i].Visible).Select(i => GetSheetTabRectangle(i).Right).DefaultIfEmpty(strip.X).Max();
            return TabStripInsertTab ? Rectangle.Intersect(strip, new Rectangle(x, strip.Y, 24, strip.Height)) : Rectangle.Empty;
        }

        /// <summary>
        /// Places the scroll bars (added on the first layout) beside the cells and the tab strip.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var vertical = (ScrollBar)VerticalScrollBar;
            var horizontal = (ScrollBar)HorizontalScrollBar;
            if (vertical.Parent != this)
            {
                Controls.Add(vertical);
                Controls.Add(horizontal);
                vertical.Scroll += (sender, e) => ScrollTo(true, e.NewValue);
                horizontal.Scroll += (sender, e) => ScrollTo(false, e.NewValue);
            }
            Rectangle strip = GetTabStripRectangle();
            vertical.Bounds = new Rectangle(Width - RightBar, 0, RightBar, Height - BottomBar);
            horizontal.Bounds = new Rectangle(strip.Right, Height - BottomBar, Math.Max(0, Width - RightBar - strip.Right), BottomBar);
            vertical.Visible = VerticalScrollBarPolicy != ScrollBarPolicy.Never;
            horizontal.Visible = HorizontalScrollBarPolicy != ScrollBarPolicy.Never;
        }

        private void ScrollTo(bool rows, int first)
        {
            SheetView sheet = ActiveSheet;
            if (sheet != null)
            {
                EndEdit(true);
                if (rows)
                {
                    sheet.TopRow = first;
                }
                else
                {
                    sheet.LeftColumn = first;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Gives the scroll bars the sheet's scrolled lines, a page of the lines in view and its first line.
        /// </summary>
        private void UpdateScrollBar(SheetView sheet, bool rows, int page)
        {
            var bar = (ScrollBar)(rows ? VerticalScrollBar : HorizontalScrollBar);
            bar.Maximum = Math.Max(0, (rows ? sheet.RowCount - sheet.FrozenRowCount : sheet.ColumnCount - sheet.FrozenColumnCount) - 1);
            bar.LargeChange = Math.Max(1, page);
            bar.Value = Math.Min(rows ? sheet.TopRow : sheet.LeftColumn, bar.Maximum);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Control);
            SheetView sheet = ActiveSheet;
            if (sheet != null)
            {
                PaintSheet(g, sheet);
            }
            PaintTabStrip(g);
        }

        /// <summary>
        /// The cells in four panes (frozen and scrolled rows by frozen and scrolled columns), the headers, the frozen
        /// lines and the selection.
        /// </summary>
        private void PaintSheet(Graphics g, SheetView sheet)
        {
            Rectangle area = CellArea;
            g.FillRectangle(Brushes.White, area);
            Rectangle corner = Pane(sheet, false, false);
            int frozenHeight = corner.Height, frozenWidth = corner.Width;
            var rows = new[] { Lines(sheet, true, false, frozenHeight).ToList(), Lines(sheet, true, true, area.Height - frozenHeight).ToList() };
            var columns = new[] { Lines(sheet, false, false, frozenWidth).ToList(), Lines(sheet, false, true, area.Width - frozenWidth).ToList() };
            UpdateScrollBar(sheet, true, rows[1].Count - 1);
            UpdateScrollBar(sheet, false, columns[1].Count - 1);
            CellRange selection = Selected(sheet);
            var borders = new List<KeyValuePair<Rectangle, IBorder>>();
            for (int r = 0; r < 2; r++)
            {
                for (int c = 0; c < 2; c++)
                {
                    g.SetClip(Pane(sheet, r == 1, c == 1));
                    PaintPane(g, sheet, rows[r], columns[c], selection, borders);
                    foreach (var border in borders)
                    {
                        SpreadPainter.PaintBorder(g, border.Key, border.Value);
                    }
                    borders.Clear();
                    Rectangle selected = PaneBounds(sheet, selection, r == 1, c == 1);
                    if (!selected.IsEmpty)
                    {
                        SpreadPainter.PaintSelection(g, selected, AllowDragFill && EndsScrolled(sheet, selection, true) == (r == 1) && EndsScrolled(sheet, selection, false) == (c == 1));
                    }
                }
            }
            g.ResetClip();
            using (Pen frozen = new Pen(Color.DimGray))
            {
                if (frozenHeight > 0)
                {
                    g.DrawLine(frozen, area.X, area.Y + frozenHeight - 1, area.Right, area.Y + frozenHeight - 1);
                }
                if (frozenWidth > 0)
                {
                    g.DrawLine(frozen, area.X + frozenWidth - 1, area.Y, area.X + frozenWidth - 1, area.Bottom);
                }
            }
            PaintHeaders(g, sheet, rows.SelectMany(r => r), columns.SelectMany(c => c), selection);
        }

        /// <summary>
        /// Paints the cells of the rows and columns, a merged cell once (from its first cell in view), and collects
        /// their borders to draw over them.
        /// </summary>
        private void PaintPane(Graphics g, SheetView sheet, List<int> rows, List<int> columns, CellRange selection, List<KeyValuePair<Rectangle, IBorder>> borders)
        {
            var spans = new HashSet<CellRange>();
            foreach (int row in rows)
            {
                foreach (int column in columns)
                {
                    CellRange span = sheet.GetSpanCell(row, column) ?? new CellRange(row, column, 1, 1);
                    if (LineSize(sheet, true, row) == 0 || LineSize(sheet, false, column) == 0 || (span.RowCount * span.ColumnCount > 1 && !spans.Add(span)))
                    {
                        continue;
                    }
                    Rectangle r = CellBounds(sheet, span.Row, span.Column, span.RowCount, span.ColumnCount);
                    bool active = span.Contains(sheet.ActiveRow.Index, sheet.ActiveColumn.Index);
                    SpreadPainter.PaintCell(g, sheet, span.Row, span.Column, r, !active && selection.Contains(span.Row, span.Column));
                    IBorder border = sheet.Cells[span.Row, span.Column].Border;
                    if (border != null)
                    {
                        borders.Add(new KeyValuePair<Rectangle, IBorder>(r, border));
                    }
                }
            }
        }

        private void PaintHeaders(Graphics g, SheetView sheet, IEnumerable<int> rows, IEnumerable<int> columns, CellRange selection)
        {
            Rectangle area = CellArea;
            if (ColumnHeaderHeight > 0)
            {
                g.SetClip(new Rectangle(area.X, 0, area.Width, area.Y));
                foreach (int column in columns.Where(c => LineSize(sheet, false, c) > 0))
                {
                    Rectangle r = CellBounds(sheet, 0, column, 1, 1);
                    SpreadPainter.PaintHeader(g, new Rectangle(r.X, 0, r.Width, area.Y), sheet.Columns[column].Label, Font, selection.IntersectColumn(column));
                }
            }
            if (RowHeaderWidth > 0)
            {
                g.SetClip(new Rectangle(0, area.Y, area.X, area.Height));
                foreach (int row in rows.Where(r => LineSize(sheet, true, r) > 0))
                {
                    Rectangle r = CellBounds(sheet, row, 0, 1, 1);
                    SpreadPainter.PaintHeader(g, new Rectangle(0, r.Y, area.X, r.Height), sheet.Rows[row].Label, Font, selection.IntersectRow(row));
                }
            }
            g.ResetClip();
            if (ColumnHeaderHeight > 0 && RowHeaderWidth > 0)
            {
                SpreadPainter.PaintHeader(g, new Rectangle(0, 0, area.X, area.Y), "", Font, false);
            }
        }

        /// <summary>
        /// Every visible sheet's tab in view in its colour; the active one marked, in the renderer's active colour if set.
        /// </summary>
        private void PaintTabStrip(Graphics g)
        {
            Rectangle strip = GetTabStripRectangle();
            if (strip.IsEmpty)
            {
                return;
            }
            g.FillRectangle(SystemBrushes.ControlDark, strip);
            Color activeColor = (InterfaceRenderer as EnhancedInterfaceRenderer)?.SheetTabUpperActiveColor ?? Color.Empty;
            for (int i = 0; i < Sheets.Count; i++)
            {
                Rectangle tab = GetSheetTabRectangle(i);
                if (Sheets[i].Visible && !tab.IsEmpty)
                {
                    bool active = i == ActiveSheetIndex;
                    Color color = active && !activeColor.IsEmpty ? activeColor : !Sheets[i].TabColor.IsEmpty ? Sheets[i].TabColor
                        : active ? Color.White : SystemColors.Control;
                    SpreadPainter.PaintTab(g, tab, Sheets[i].SheetName, Font, color, active);
                }
            }
            Rectangle insert = InsertTabRectangle();
            if (!insert.IsEmpty)
            {
                SpreadPainter.PaintTab(g, insert, "+", Font, SystemColors.Control, false);
            }
        }
    }
}
