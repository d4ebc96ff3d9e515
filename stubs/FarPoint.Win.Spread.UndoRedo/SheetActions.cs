// Stand-in for the FarPoint grid's own undo actions: paste, cell edit, row and column resize, sheet rename and zoom.
using System.Collections.Generic;
using System.Linq;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread.UndoRedo
{
    /// <summary>
    /// Pastes the grid's clipboard at the active sheet's selection (or active cell); a redo pastes the same block at
    /// the same place.
    /// </summary>
    public class ClipboardPasteUndoAction : UndoAction
    {
        private readonly ClipboardPasteOptions options;
        private SheetView sheet;
        private CellRange target;
        private CellInfoRange block;
        private CellInfoRange before;

        public ClipboardPasteUndoAction(ClipboardPasteOptions options)
        {
            this.options = options;
        }

        public override bool PerformUndoAction(object sender)
        {
            sheet = sheet ?? (sender as FpSpread)?.ActiveSheet;
            block = block ?? FpSpread.Clipboard;
            if (sheet == null || block == null)
            {
                return false;
            }
            target = target ?? sheet.SelectedRange();
            before = CellInfoRange.Take(sheet, target.Row, target.Column, block.rowCount, block.columnCount);
            block.Paste(sheet, target.Row, target.Column, options);
            return true;
        }

        public override bool Undo(object sender)
        {
            before?.Paste(sheet, target.Row, target.Column, ClipboardPasteOptions.All);
            return before != null;
        }
    }

    /// <summary>
    /// A cell edit the grid ended, recorded by the grid itself: the cell as it was before the edit was kept and after.
    /// </summary>
    internal class CellEditUndoAction : UndoAction
    {
        private readonly SheetView sheet;
        private readonly int row;
        private readonly int column;
        private readonly CellInfoRange before;
        private CellInfoRange after;

        internal CellEditUndoAction(SheetView sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            before = CellInfoRange.Take(sheet, row, column, 1, 1);
        }

        /// <summary>
        /// Takes the cell as the edit left it.
        /// </summary>
        internal void Kept()
        {
            after = CellInfoRange.Take(sheet, row, column, 1, 1);
        }

        public override bool PerformUndoAction(object sender)
        {
            after.Paste(sheet, row, column, ClipboardPasteOptions.All);
            return true;
        }

        public override bool Undo(object sender)
        {
            before.Paste(sheet, row, column, ClipboardPasteOptions.All);
            return true;
        }
    }

    /// <summary>
    /// Gives the rows or columns of the extents one size, and back.
    /// </summary>
    public abstract class ResizeUndoAction : UndoAction
    {
        private readonly SheetView sheet;
        private readonly int[] indexes;
        private readonly float size;
        private readonly bool rows;
        private float[] old;

        internal ResizeUndoAction(SheetView sheet, IEnumerable<int> indexes, float size, bool rows)
        {
            this.sheet = sheet;
            this.indexes = indexes.ToArray();
            this.size = size;
            this.rows = rows;
        }

        private float this[int index]
        {
            get => rows ? sheet.GetRowHeight(index) : sheet.GetColumnWidth(index);
            set
            {
                if (rows)
                {
                    sheet.Rows[index].Height = value;
                }
                else
                {
                    sheet.Columns[index].Width = value;
                }
            }
        }

        public override bool PerformUndoAction(object sender)
        {
            old = indexes.Select(i => this[i]).ToArray();
            foreach (int i in indexes)
            {
                this[i] = size;
            }
            return indexes.Length > 0;
        }

        public override bool Undo(object sender)
        {
            for (int i = 0; i < indexes.Length; i++)
            {
                this[indexes[i]] = old[i];
            }
            return true;
        }
    }

    public class RowResizeUndoAction : ResizeUndoAction
    {
        public RowResizeUndoAction(SheetView sheetView, RowHeightChangeExtents[] extents, int height, bool flag)
            : base(sheetView, extents.SelectMany(e => Enumerable.Range(e.FirstRow, e.LastRow - e.FirstRow + 1)), height, true)
        {
        }
    }

    public class ColumnResizeUndoAction : ResizeUndoAction
    {
        public ColumnResizeUndoAction(SheetView sheetView, ColumnWidthChangeExtents[] extents, int width, bool flag)
            : base(sheetView, extents.SelectMany(e => Enumerable.Range(e.FirstColumn, e.LastColumn - e.FirstColumn + 1)), width, false)
        {
        }
    }

    /// <summary>
    /// Renames the sheet to the name given; undoing gives back the name it had. Between steps oldName holds the
    /// sheet's current name, the one the next undo or redo replaces (the workbook reads it by reflection).
    /// </summary>
    public class SheetRenameUndoAction : UndoAction
    {
        private readonly SheetView sheetView;
        private string name;
        private string oldName;

        public SheetRenameUndoAction(SheetView sheetView, string sheetName)
        {
            this.sheetView = sheetView;
            name = sheetName;
        }

        public override bool PerformUndoAction(object sender) => Swap();

        public override bool Undo(object sender) => Swap();

        private bool Swap()
        {
            oldName = name;
            name = sheetView.SheetName;
            sheetView.SheetName = oldName;
            return oldName != name;
        }

        public override string ToString()
        {
            return "Sheet Name";
        }
    }

    public class ZoomUndoAction : UndoAction
    {
        private readonly SheetView sheetView;
        private readonly float zoomFactor;
        private float oldZoomFactor;

        public ZoomUndoAction(SheetView sheetView, float zoomFactor)
        {
            this.sheetView = sheetView;
            this.zoomFactor = zoomFactor;
        }

        public override bool PerformUndoAction(object sender)
        {
            oldZoomFactor = sheetView.ZoomFactor;
            sheetView.ZoomFactor = zoomFactor;
            return oldZoomFactor != zoomFactor;
        }

        public override bool Undo(object sender)
        {
            sheetView.ZoomFactor = oldZoomFactor;
            return true;
        }
    }
}

namespace FarPoint.Win.Spread
{
    public class RowHeightChangeExtents
    {
        public RowHeightChangeExtents(int firstRow, int lastRow)
        {
            FirstRow = firstRow;
            LastRow = lastRow;
        }

        public int FirstRow { get; }
        public int LastRow { get; }
    }

    public class ColumnWidthChangeExtents
    {
        public ColumnWidthChangeExtents(int firstColumn, int lastColumn)
        {
            FirstColumn = firstColumn;
            LastColumn = lastColumn;
        }

        public int FirstColumn { get; }
        public int LastColumn { get; }
    }
}
