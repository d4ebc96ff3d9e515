// Stand-in for the FarPoint grid control's input: clicks, drags and keys on cells, headers and tabs, and the cell, tab and note editors.
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Drawing;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;

namespace FarPoint.Win.Spread
{
    public partial class SheetView
    {
        /// <summary>
        /// Raised when the user changes cells: edits, clears, fills or moves them, or edits a note.
        /// </summary>
        public event EventHandler<SheetViewEventArgs> CellChanged;

        internal void OnCellChanged(CellRange range)
        {
            CellChanged?.Invoke(this, new SheetViewEventArgs { Row = range.Row, Column = range.Column, RowCount = range.RowCount, ColumnCount = range.ColumnCount });
        }
    }

    public partial class FpSpread
    {
        private enum Drag
        {
            None,
            Cells,
            Rows,
            Columns,
            MoveRows,
            MoveColumns,
            Fill,
            Block
        }

        private Drag drag;
        private int dragRow;
        private int dragColumn;
        private bool editMode;
        private SheetView editSheet;
        private int editRow;
        private int editColumn;
        private BaseCellType editType;

        /// <summary>
        /// The text the grid's own editor opened with; null while a cell type's editor control edits.
        /// </summary>
        private string editText;
        private TextBox tabEditor;
        private TextBox noteEditor;
        private SheetView noteSheet;
        private CellRange noteCell;

        /// <summary>
        /// Setting it starts editing the active cell (true) or ends the edit, keeping what was typed (false).
        /// </summary>
        public bool EditMode
        {
            get => editMode;
            set
            {
                if (value)
                {
                    BeginEdit(null, EventArgs.Empty);
                }
                else
                {
                    EndEdit(true);
                }
            }
        }

        public void StartCellEditing(EventArgs e, bool flag)
        {
            BeginEdit(null, e ?? EventArgs.Empty, flag);
        }

        /// <summary>
        /// Ends the edit, keeping what was typed; false when no cell was being edited.
        /// </summary>
        public bool StopCellEditing()
        {
            bool editing = editMode;
            EndEdit(true);
            return editing;
        }

        /// <summary>
        /// Setting a visible note of the active sheet (named "n{row}_{column}") opens it for editing beside its cell;
        /// setting another object closes the note, keeping its text.
        /// </summary>
        public PSObject ActiveWindowlessObject
        {
            set
            {
                CloseNote(true);
                EndEdit(true);
                Match m = Regex.Match(value?.Name ?? "", @"^n(\d+)_(\d+)$");
                if (m.Success && value.Visible && ActiveSheet != null)
                {
                    noteSheet = ActiveSheet;
                    noteCell = new CellRange(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), 1, 1);
                    Rectangle cell = CellBounds(noteSheet, noteCell.Row, noteCell.Column, 1, 1);
                    noteEditor = new TextBox { Multiline = true, BackColor = Color.LightYellow, Text = noteSheet.GetNote(noteCell.Row, noteCell.Column) };
                    noteEditor.Bounds = new Rectangle(cell.Right + 6, cell.Top, value.Width, value.Height);
                    noteEditor.Leave += (sender, e) => CloseNote(true);
                    noteEditor.KeyDown += (sender, e) =>
                    {
                        if (e.KeyCode == Keys.Escape)
                        {
                            CloseNote(false);
                        }
                    };
                    Controls.Add(noteEditor);
                    noteEditor.SelectionStart = noteEditor.Text.Length;
                    EditingControl = noteEditor;
                    noteEditor.Focus();
                }
            }
        }

        /// <summary>
        /// Closes the note editor, keeping its text as the cell's note unless it was cancelled.
        /// </summary>
        private void CloseNote(bool keep)
        {
            TextBox box = noteEditor;
            if (box == null)
            {
                return;
            }
            noteEditor = null;
            EditingControl = null;
            Controls.Remove(box);
            if (keep && box.Text != noteSheet.GetNote(noteCell.Row, noteCell.Column))
            {
                noteSheet.SetNote(noteCell.Row, noteCell.Column, box.Text);
                noteSheet.OnCellChanged(noteCell);
            }
            box.Dispose();
            Invalidate();
        }

        /// <summary>
        /// Whether the user may change the cell: not on a read-only sheet, nor a locked cell of a protected one, nor
        /// one whose cell type is read-only.
        /// </summary>
        internal static bool CanChange(SheetView sheet, int row, int column)
        {
            Cell cell = sheet.Cells[row, column];
            return sheet.OperationMode != OperationMode.ReadOnly && !(sheet.Protect && cell.Locked)
                && (cell.CellType as EditBaseCellType)?.ReadOnly != true;
        }

        /// <summary>
        /// Opens an editor on the active cell: the cell type's editor control, or a text box with the cell's formula
        /// (or text, or "=" when a formula is asked for), or the typed text. Returns the editor; null when the cell may
        /// not change (a link cell always opens) or a handler cancels.
        /// </summary>
        private Control BeginEdit(string typed, EventArgs e, bool formula = false)
        {
            SheetView sheet = ActiveSheet;
            if (editMode || sheet == null)
            {
                return null;
            }
            int row = sheet.ActiveRow.Index, column = sheet.ActiveColumn.Index;
            Cell cell = sheet.Cells[row, column];
            if (!(cell.CellType is HyperLinkCellType) && !CanChange(sheet, row, column))
            {
                return null;
            }
            var starting = new EditModeStartingEventArgs { EditFormula = formula || cell.Formula != "" };
            OnEditModeStarting(starting);
            if (starting.Cancel)
            {
                return null;
            }
            editType = (cell.CellType ?? SpreadPainter.General) as BaseCellType;
            Control control = editType?.GetEditorControl(this, SpreadPainter.AppearanceOf(cell), sheet.ZoomFactor);
            editText = null;
            if (control == null)
            {
                Font font = cell.Font ?? Font;
                editText = starting.EditFormula ? "=" + cell.Formula : cell.Text;
                var box = new TextBox { BorderStyle = BorderStyle.None, AcceptsTab = true, Font = new Font(font.FontFamily, font.Size * sheet.ZoomFactor, font.Style) };
                box.Text = typed != null && EditModeReplace ? typed : editText + typed;
                box.SelectionStart = box.Text.Length;
                box.KeyDown += EditorKeyDown;
                control = box;
            }
            else if (control is FpHyperlink link && editType is HyperLinkCellType type)
            {
                link.Link = type.Link;
                link.Text = type.Text;
                link.HorizontalAlignment = cell.HorizontalAlignment;
                link.VerticalAlignment = cell.VerticalAlignment;
            }
            CellRange span = sheet.GetSpanCell(row, column) ?? new CellRange(row, column, 1, 1);
            control.Bounds = CellBounds(sheet, span.Row, span.Column, span.RowCount, span.ColumnCount);
            Controls.Add(control);
            editMode = true;
            editSheet = sheet;
            editRow = row;
            editColumn = column;
            EditingControl = control;
            editType?.StartEditing(e, false, false);
            control.Focus();
            EditModeOn?.Invoke(this, EventArgs.Empty);
            return control;
        }

        /// <summary>
        /// Closes the editor; when committing, what was typed in the grid's text box (if changed) goes to the cell, and
        /// the edit (a change typed, or any edit in a cell type's own editor) is kept as an undo step.
        /// </summary>
        internal void EndEdit(bool commit)
        {
            if (!editMode)
            {
                return;
            }
            Control control = EditingControl;
            editMode = false;
            EditingControl = null;
            CellEditUndoAction step = commit && (editText == null || control.Text != editText) ? new CellEditUndoAction(editSheet, editRow, editColumn) : null;
            if (commit)
            {
                editType?.StopEditing();
            }
            else
            {
                editType?.CancelEditing();
            }
            Controls.Remove(control);
            if (editText != null)
            {
                if (step != null)
                {
                    Store(editSheet, editRow, editColumn, control.Text);
                }
                control.Dispose();
            }
            if (step != null)
            {
                step.Kept();
                UndoManager.Record(step);
            }
            EditModeOff?.Invoke(this, EventArgs.Empty);
            Focus();
            Invalidate();
        }

        /// <summary>
        /// Keeps text a user entered in a cell: "=..." as a formula (when user formulas are allowed and it parses),
        /// else the value the cell type parses from it, unless the type finds the text invalid; raises Change.
        /// </summary>
        internal void Store(SheetView sheet, int row, int column, string text)
        {
            bool formula = AllowUserFormulas && text.Length > 1 && text[0] == '=';
            try
            {
                if (formula)
                {
                    sheet.SetFormula(row, column, text);
                }
            }
            catch (ParseException)
            {
                formula = false;
            }
            if (!formula)
            {
                if (sheet.Cells[row, column].CellType is IEditor editor && !editor.IsValid(text))
                {
                    return;
                }
                if (sheet.GetFormula(row, column) != "")
                {
                    sheet.SetFormula(row, column, null);
                }
                sheet.SetText(row, column, text);
            }
            OnChange(new ChangeEventArgs { Row = row, Column = column });
            sheet.OnCellChanged(new CellRange(row, column, 1, 1));
            Invalidate();
        }

        /// <summary>
        /// Moves the active cell and selects the block, raising LeaveCell, SelectionChanging, EnterCell and
        /// SelectionChanged; false when a handler cancels.
        /// </summary>
        private bool Select(SheetView sheet, int row, int column, CellRange range)
        {
            EndEdit(true);
            int oldRow = sheet.ActiveRow.Index, oldColumn = sheet.ActiveColumn.Index;
            bool moved = row != oldRow || column != oldColumn;
            var leave = new LeaveCellEventArgs { Row = oldRow, Column = oldColumn, NewRow = row, NewColumn = column };
            var changing = new SelectionChangingEventArgs { Range = range, CurrentRow = row, CurrentColumn = column };
            if (moved)
            {
                OnLeaveCell(leave);
            }
            if (leave.Cancel)
            {
                return false;
            }
            OnSelectionChanging(changing);
            if (changing.Cancel)
            {
                return false;
            }
            sheet.SetActiveCell(row, column);
            if (moved)
            {
                OnEnterCell(new EnterCellEventArgs { Row = row, Column = column });
            }
            sheet.AddSelection(range.Row, range.Column, range.RowCount, range.ColumnCount);
            Invalidate();
            return true;
        }

        /// <summary>
        /// The row and column at the point (-1 on a header, as the flags tell); false outside cells and headers.
        /// </summary>
        private bool HitTest(SheetView sheet, Point p, out int row, out int column, out bool rowHeader, out bool columnHeader)
        {
            Rectangle area = CellArea;
            rowHeader = p.X < area.X;
            columnHeader = p.Y < area.Y;
            row = columnHeader ? -1 : LineAt(sheet, true, p.Y - area.Y);
            column = rowHeader ? -1 : LineAt(sheet, false, p.X - area.X);
            return p.X < area.Right && p.Y < area.Bottom && (columnHeader || row >= 0) && (rowHeader || column >= 0);
        }

        /// <summary>
        /// The sheet whose tab is at the point; -1 for the insert tab, -2 for none.
        /// </summary>
        private int TabAt(Point p)
        {
            if (!GetTabStripRectangle().Contains(p))
            {
                return -2;
            }
            for (int i = 0; i < Sheets.Count; i++)
            {
                if (Sheets[i].Visible && GetSheetTabRectangle(i).Contains(p))
                {
                    return i;
                }
            }
            return InsertTabRectangle().Contains(p) ? -1 : -2;
        }

        /// <summary>
        /// A click on a tab activates its sheet; on the insert tab it adds a sheet first.
        /// </summary>
        private void ClickTab(int tab)
        {
            EndEdit(true);
            if (tab == -1)
            {
                Sheets.Add(new SheetView());
            }
            OnSheetTabClick(new SheetTabClickEventArgs { SheetTabIndex = tab });
            ActiveSheetIndex = tab == -1 ? Sheets.Count - 1 : tab;
            Invalidate();
        }

        /// <summary>
        /// Edits the sheet's name on its tab; Enter renames the sheet through a SheetRenameUndoAction.
        /// </summary>
        private void OpenTabEditor(int tab)
        {
            tabEditor = new TextBox { Text = Sheets[tab].SheetName, Bounds = GetSheetTabRectangle(tab), Tag = Sheets[tab] };
            tabEditor.KeyDown += (sender, e) => Key(e.KeyData);
            tabEditor.Leave += (sender, e) => CloseTabEditor(false);
            Controls.Add(tabEditor);
            tabEditor.SelectAll();
            tabEditor.Focus();
        }

        private void CloseTabEditor(bool rename)
        {
            TextBox box = tabEditor;
            if (box == null)
            {
                return;
            }
            tabEditor = null;
            Controls.Remove(box);
            var sheet = (SheetView)box.Tag;
            string name = box.Text.Trim();
            if (rename && name != "" && name != sheet.SheetName && (Sheets.Find(name) ?? sheet) == sheet)
            {
                UndoManager.PerformUndoAction(new SheetRenameUndoAction(sheet, name));
            }
            box.Dispose();
            Focus();
            Invalidate();
        }

        /// <summary>
        /// On a tab: activates it. On the selection's fill handle or edge (in the pane of its bottom right cell): starts
        /// a fill or a move of the block. On a header of selected whole rows (columns): starts moving them (neither on
        /// a read-only sheet). Else selects the cell (its merged cell), row, column or all, raises CellClick and
        /// follows a hyperlink cell's link.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            CloseTabEditor(false);
            CloseNote(true);
            SheetView sheet = ActiveSheet;
            int tab = TabAt(e.Location);
            if (e.Clicks > 1 || tab != -2)
            {
                if (e.Clicks == 1)
                {
                    ClickTab(tab);
                }
                return;
            }
            if (sheet == null || !HitTest(sheet, e.Location, out int row, out int column, out bool rowHeader, out bool columnHeader))
            {
                return;
            }
            CellRange selection = Selected(sheet), selected = sheet.GetSelection(0);
            bool below = EndsScrolled(sheet, selection, true), beside = EndsScrolled(sheet, selection, false);
            Rectangle bounds = PaneBounds(sheet, selection, below, beside);
            bool cell = !rowHeader && !columnHeader, left = e.Button == MouseButtons.Left, change = sheet.OperationMode != OperationMode.ReadOnly;
            bool edge = change && cell && Pane(sheet, below, beside).Contains(e.Location);
            drag = !left ? Drag.None
                : edge && AllowDragFill && new Rectangle(bounds.Right - 5, bounds.Bottom - 5, 9, 9).Contains(e.Location) ? Drag.Fill
                : edge && AllowDragDrop && Rectangle.Inflate(bounds, 3, 3).Contains(e.Location) && !Rectangle.Inflate(bounds, -3, -3).Contains(e.Location) ? Drag.Block
                : change && columnHeader && !rowHeader && AllowColumnMove && selected?.Row == -1 && selected.IntersectColumn(column) ? Drag.MoveColumns
                : change && rowHeader && !columnHeader && AllowRowMove && selected?.Column == -1 && selected.IntersectRow(row) ? Drag.MoveRows
                : cell ? Drag.Cells : rowHeader == columnHeader ? Drag.None : rowHeader ? Drag.Rows : Drag.Columns;
            dragRow = row;
            dragColumn = column;
            if (drag == Drag.Fill || drag == Drag.Block || drag == Drag.MoveColumns || drag == Drag.MoveRows)
            {
                return;
            }
            CellRange range = (cell ? sheet.GetSpanCell(row, column) : null) ?? new CellRange(row, column, row < 0 ? -1 : 1, column < 0 ? -1 : 1);
            if ((left || !selection.Contains(Math.Max(row, 0), Math.Max(column, 0))) && !Select(sheet, Math.Max(range.Row, 0), Math.Max(range.Column, 0), range))
            {
                drag = Drag.None;
                return;
            }
            var click = new CellClickEventArgs { Button = e.Button, Row = Math.Max(row, 0), Column = Math.Max(column, 0), RowHeader = rowHeader, ColumnHeader = columnHeader, X = e.X, Y = e.Y };
            OnCellClick(click);
            if (!click.Cancel && cell && left && sheet.Cells[range.Row, range.Column].CellType is HyperLinkCellType && BeginEdit(null, e) is FpHyperlink link)
            {
                link.ClickAt(new MouseEventArgs(e.Button, 1, e.X - link.Left, e.Y - link.Top, 0));
                EndEdit(true);
            }
        }

        /// <summary>
        /// Extends the selection from the cell (row, column) where the drag began to the one under the mouse.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SheetView sheet = ActiveSheet;
            if (sheet == null || e.Button != MouseButtons.Left || (drag != Drag.Cells && drag != Drag.Rows && drag != Drag.Columns))
            {
                return;
            }
            Rectangle area = CellArea;
            int row = drag == Drag.Columns ? -1 : LineAt(sheet, true, e.Y - area.Y), column = drag == Drag.Rows ? -1 : LineAt(sheet, false, e.X - area.X);
            if ((row < 0 && drag != Drag.Columns) || (column < 0 && drag != Drag.Rows))
            {
                return;
            }
            var range = new CellRange(Math.Min(row, dragRow), Math.Min(column, dragColumn),
                row < 0 ? -1 : Math.Abs(row - dragRow) + 1, column < 0 ? -1 : Math.Abs(column - dragColumn) + 1);
            CellRange old = sheet.GetSelection(0);
            if (old == null || !old.Equals(range.Row, range.Column, range.RowCount, range.ColumnCount))
            {
                Select(sheet, sheet.ActiveRow.Index, sheet.ActiveColumn.Index, range);
            }
        }

        /// <summary>
        /// Ends a drag: fills or moves the block, or moves the rows or columns, to the cell under the mouse.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Drag done = drag;
            drag = Drag.None;
            SheetView sheet = ActiveSheet;
            if (sheet == null)
            {
                return;
            }
            Rectangle area = CellArea;
            int row = LineAt(sheet, true, e.Y - area.Y), column = LineAt(sheet, false, e.X - area.X);
            if (done == Drag.Fill && row >= 0 && column >= 0)
            {
                FillTo(sheet, row, column);
            }
            else if (done == Drag.Block && row >= 0 && column >= 0)
            {
                DropAt(sheet, row - dragRow, column - dragColumn);
            }
            else if ((done == Drag.MoveRows && row >= 0) || (done == Drag.MoveColumns && column >= 0))
            {
                MoveLines(sheet, done == Drag.MoveRows, done == Drag.MoveRows ? row : column);
            }
        }

        /// <summary>
        /// A double click on a tab raises SheetTabDoubleClick and lets the user rename the sheet (when the tab strip is
        /// editable); on a cell it raises CellDoubleClick and starts editing.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            SheetView sheet = ActiveSheet;
            int tab = TabAt(e.Location);
            if (tab >= 0)
            {
                OnSheetTabDoubleClick(new SheetTabDoubleClickEventArgs { SheetTabIndex = tab });
                if (TabStrip.Editable)
                {
                    OpenTabEditor(tab);
                }
            }
            else if (sheet != null && tab == -2 && HitTest(sheet, e.Location, out int row, out int column, out bool rowHeader, out bool columnHeader))
            {
                var click = new CellClickEventArgs { Button = e.Button, Row = Math.Max(row, 0), Column = Math.Max(column, 0), RowHeader = rowHeader, ColumnHeader = columnHeader, X = e.X, Y = e.Y };
                OnCellDoubleClick(click);
                if (!click.Cancel && !rowHeader && !columnHeader && !(sheet.Cells[row, column].CellType is HyperLinkCellType))
                {
                    BeginEdit(null, e);
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SheetView sheet = ActiveSheet;
            if (sheet != null)
            {
                ScrollTo(true, Math.Max(0, Math.Min(sheet.TopRow - Math.Sign(e.Delta) * 3, sheet.RowCount - sheet.FrozenRowCount - 1)));
            }
        }

        /// <summary>
        /// Copies the selected block over the cells dragged to (repeating it), raising DragFillBlock (cancellable)
        /// first and DragFillBlockCompleted after.
        /// </summary>
        private void FillTo(SheetView sheet, int row, int column)
        {
            CellRange s = Selected(sheet);
            int bottom = s.Row + s.RowCount - 1, right = s.Column + s.ColumnCount - 1;
            FillDirection direction = row > bottom ? FillDirection.Down : row < s.Row ? FillDirection.Up : column > right ? FillDirection.Right : FillDirection.Left;
            int count = row > bottom ? row - bottom : row < s.Row ? s.Row - row : column > right ? column - right : s.Column - column;
            if (count <= 0)
            {
                return;
            }
            var fill = new DragFillBlockEventArgs { RowBegin = s.Row, ColumnBegin = s.Column, RowEnd = bottom, ColumnEnd = right, Direction = direction, NumberToCopy = count, DataOnly = DragFillDataOnly };
            OnDragFillBlock(fill);
            if (fill.Cancel)
            {
                return;
            }
            bool rows = direction == FillDirection.Down || direction == FillDirection.Up;
            bool forward = direction == FillDirection.Down || direction == FillDirection.Right;
            int first = rows ? s.Row : s.Column, size = rows ? s.RowCount : s.ColumnCount;
            ClipboardPasteOptions options = fill.DataOnly ? ClipboardPasteOptions.Values | ClipboardPasteOptions.Formulas : ClipboardPasteOptions.All;
            for (int i = 0; i < count; i++)
            {
                int from = forward ? first + i % size : first + size - 1 - i % size, to = forward ? first + size + i : first - 1 - i;
                (rows ? CellInfoRange.Take(sheet, from, s.Column, 1, s.ColumnCount) : CellInfoRange.Take(sheet, s.Row, from, s.RowCount, 1))
                    .Paste(sheet, rows ? to : s.Row, rows ? s.Column : to, options);
            }
            int start = forward ? first : first - count;
            CellRange all = rows ? new CellRange(start, s.Column, size + count, s.ColumnCount) : new CellRange(s.Row, start, s.RowCount, size + count);
            sheet.AddSelection(all.Row, all.Column, all.RowCount, all.ColumnCount);
            OnDragFillBlockCompleted(new DragFillBlockCompletedEventArgs
            {
                RowBegin = s.Row, ColumnBegin = s.Column, RowEnd = bottom, ColumnEnd = right, Direction = direction, NumberToCopy = count, DataOnly = fill.DataOnly
            });
            sheet.OnCellChanged(all);
            Invalidate();
        }

        /// <summary>
        /// Moves the selected block by the rows and columns dragged, raising DragDropBlock (cancellable) first.
        /// </summary>
        private void DropAt(SheetView sheet, int rows, int columns)
        {
            CellRange s = Selected(sheet);
            int row = Math.Max(0, Math.Min(s.Row + rows, sheet.RowCount - s.RowCount)), column = Math.Max(0, Math.Min(s.Column + columns, sheet.ColumnCount - s.ColumnCount));
            if (row == s.Row && column == s.Column)
            {
                return;
            }
            var drop = new DragDropBlockEventArgs { RowBegin = s.Row, ColumnBegin = s.Column, RowEnd = s.Row + s.RowCount - 1, ColumnEnd = s.Column + s.ColumnCount - 1, Overwrite = true };
            OnDragDropBlock(drop);
            if (drop.Cancel)
            {
                return;
            }
            sheet.MoveRange(s.Row, s.Column, row, column, s.RowCount, s.ColumnCount, false);
            Select(sheet, row, column, new CellRange(row, column, s.RowCount, s.ColumnCount));
            sheet.OnCellChanged(s);
            sheet.OnCellChanged(sheet.GetSelection(0));
        }

        /// <summary>
        /// Moves the selected whole rows (columns) so they start at the one dragged to (or end there, dragging down or
        /// right), with their cells, styles and sizes; raises RowDragMoveCompleted (ColumnDragMoveCompleted).
        /// </summary>
        private void MoveLines(SheetView sheet, bool rows, int over)
        {
            CellRange s = sheet.GetSelection(0);
            int from = rows ? s.Row : s.Column, count = rows ? s.RowCount : s.ColumnCount;
            int to = over < from ? over : Math.Max(from, over - count + 1);
            if (to == from || (count > 1 && !(rows ? AllowRowMoveMultiple : AllowColumnMoveMultiple)))
            {
                return;
            }
            int low = Math.Min(from, to), high = Math.Max(from, to) + count;
            var order = Enumerable.Range(low, high - low).Where(i => i < from || i >= from + count).ToList();
            order.InsertRange(to - low, Enumerable.Range(from, count));
            Axis axis = rows ? sheet.rowAxis : sheet.columnAxis;
            var infos = order.Select(i => axis.Get(i)).ToList();
            var blocks = order.Select(i => rows ? CellInfoRange.Take(sheet, i, 0, 1, sheet.ColumnCount) : CellInfoRange.Take(sheet, 0, i, sheet.RowCount, 1)).ToList();
            for (int k = 0; k < order.Count; k++)
            {
                axis.infos.Remove(low + k);
                if (infos[k] != null)
                {
                    axis.infos[low + k] = infos[k];
                }
                blocks[k].Paste(sheet, rows ? low + k : 0, rows ? 0 : low + k, ClipboardPasteOptions.All);
            }
            Select(sheet, rows ? to : 0, rows ? 0 : to, rows ? new CellRange(to, -1, count, -1) : new CellRange(-1, to, -1, count));
            var moved = new DragMoveCompletedEventArgs { FromIndex = from, ToIndex = to, Count = count };
            if (rows)
            {
                OnRowDragMoveCompleted(moved);
            }
            else
            {
                OnColumnDragMoveCompleted(moved);
            }
            sheet.OnCellChanged(rows ? new CellRange(low, -1, high - low, -1) : new CellRange(-1, low, -1, high - low));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return (key >= Keys.Left && key <= Keys.Down) || key == Keys.Enter || key == Keys.Tab || key == Keys.Escape || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                Key(e.KeyData);
            }
        }

        /// <summary>
        /// A character typed goes to the open editor (a tab's, a note's or a cell's); else it starts editing the
        /// active cell with it.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar))
            {
                return;
            }
            TextBox box = tabEditor ?? noteEditor ?? EditingControl as TextBox;
            if (box != null)
            {
                box.SelectedText = e.KeyChar.ToString();
            }
            else
            {
                BeginEdit(e.KeyChar.ToString(), e);
            }
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                Key(e.KeyData);
            }
        }

        /// <summary>
        /// Enter or Escape ends a tab's editor; Escape cancels a cell's edit. Other keys do the input map's action
        /// (the editing map while editing): by default Enter and the arrows move, Tab moves right, F2 edits.
        /// </summary>
        private void Key(Keys keyData)
        {
            SheetView sheet = ActiveSheet;
            if (tabEditor != null)
            {
                if (keyData == Keys.Enter || keyData == Keys.Escape)
                {
                    CloseTabEditor(keyData == Keys.Enter);
                }
                return;
            }
            Keys key = keyData & Keys.KeyCode;
            if (sheet == null || noteEditor != null || (editMode && key >= Keys.Left && key <= Keys.Down))
            {
                return;
            }
            if (keyData == Keys.Escape)
            {
                EndEdit(false);
                return;
            }
            bool shift = keyData == (key | Keys.Shift);
            SpreadActions fallback = key == Keys.Enter && keyData == key || key == Keys.Down ? SpreadActions.MoveToNextRow
                : key == Keys.Enter && shift || key == Keys.Up ? SpreadActions.MoveToPreviousRow
                : key == Keys.Tab && keyData == key || key == Keys.Right ? SpreadActions.MoveToNextColumn
                : key == Keys.Tab && shift || key == Keys.Left ? SpreadActions.MoveToPreviousColumn
                : key == Keys.F2 ? SpreadActions.StartEditing : SpreadActions.None;
            SpreadActions action = GetInputMap(editMode ? InputMapMode.WhenAncestorOfFocused : InputMapMode.WhenFocused).Get(keyData, fallback);
            if (action == SpreadActions.StartEditing)
            {
                EditMode = !editMode;
            }
            else if (action == SpreadActions.ClearCell && !editMode)
            {
                Clear(sheet);
            }
            else if (action != SpreadActions.None && action != SpreadActions.ClearCell)
            {
                EndEdit(true);
                MoveActive(sheet, action == SpreadActions.MoveToNextRow ? 1 : action == SpreadActions.MoveToPreviousRow ? -1 : 0,
                    action == SpreadActions.MoveToNextColumn ? 1 : action == SpreadActions.MoveToPreviousColumn ? -1 : 0);
            }
        }

        /// <summary>
        /// Makes the next shown cell in the direction active (from the far side of a merged cell) and scrolls to it.
        /// </summary>
        private void MoveActive(SheetView sheet, int rows, int columns)
        {
            int row = sheet.ActiveRow.Index, column = sheet.ActiveColumn.Index;
            CellRange span = sheet.GetSpanCell(row, column) ?? new CellRange(row, column, 1, 1);
            row = rows > 0 ? span.Row + span.RowCount - 1 : rows < 0 ? span.Row : row;
            column = columns > 0 ? span.Column + span.ColumnCount - 1 : columns < 0 ? span.Column : column;
            do
            {
                row += rows;
                column += columns;
            }
            while (row >= 0 && row < sheet.RowCount && column >= 0 && column < sheet.ColumnCount && (LineSize(sheet, true, row) == 0 || LineSize(sheet, false, column) == 0));
            if (row >= 0 && row < sheet.RowCount && column >= 0 && column < sheet.ColumnCount)
            {
                span = sheet.GetSpanCell(row, column) ?? new CellRange(row, column, 1, 1);
                if (Select(sheet, span.Row, span.Column, span))
                {
                    ShowActiveCell(VerticalPosition.Nearest, HorizontalPosition.Nearest);
                }
            }
        }

        /// <summary>
        /// Clears the values and formulas of the selection's cells that may change.
        /// </summary>
        private void Clear(SheetView sheet)
        {
            CellRange s = Selected(sheet);
            sheet.Each(s.Row, s.Column, s.Row + s.RowCount - 1, s.Column + s.ColumnCount - 1, (r, c) =>
            {
                if (CanChange(sheet, r, c))
                {
                    sheet.ClearRange(r, c, 1, 1, true);
                }
            });
            OnChange(new ChangeEventArgs { Row = sheet.ActiveRow.Index, Column = sheet.ActiveColumn.Index });
            sheet.OnCellChanged(s);
            Invalidate();
        }
    }
}
