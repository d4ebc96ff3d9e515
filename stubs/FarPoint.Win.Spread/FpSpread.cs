// Stand-in for the FarPoint grid control: a workbook of sheets with tab strip, named styles, undo manager and the grid's events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Excel;
using FarPoint.Win.Spread.DrawingSpace;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread : Control, ISupportInitialize
    {
        /// <summary>
        /// What the last copy or cut took, for every grid of the thread (the UI thread of a process).
        /// </summary>
        [ThreadStatic]
        internal static CellInfoRange Clipboard;

        internal int activeSheetIndex = -1;
        private readonly Dictionary<CursorType, Cursor> cursors = new Dictionary<CursorType, Cursor>();
        private readonly Dictionary<InputMapMode, InputMap> inputMaps = new Dictionary<InputMapMode, InputMap>();

        public FpSpread()
        {
            Sheets = new SheetViewCollection(this);
            UndoManager = new UndoManager(this);
            TabStrip = new TabStrip(this);
            VerticalScrollBar = new VScrollBar { ContextMenu = ScrollMenu("Top", "Bottom", "Page Up", "Page Down", "Scroll Up", "Scroll Down") };
            HorizontalScrollBar = new HScrollBar { ContextMenu = ScrollMenu("Left Edge", "Right Edge", "Page Left", "Page Right", "Scroll Left", "Scroll Right") };
        }

        private static ContextMenu ScrollMenu(params string[] items)
        {
            return new ContextMenu(new[] { "Scroll Here", "-", items[0], items[1], "-", items[2], items[3], "-", items[4], items[5] }
                .Select(text => new MenuItem(text)).ToArray());
        }

        public SheetViewCollection Sheets { get; }
        public NamedStyleCollection NamedStyles { get; } = new NamedStyleCollection();
        public UndoManager UndoManager { get; }
        public TabStrip TabStrip { get; }
        public Control VerticalScrollBar { get; }
        public Control HorizontalScrollBar { get; }

        public SheetView ActiveSheet
        {
            get => activeSheetIndex >= 0 && activeSheetIndex < Sheets.Count ? Sheets[activeSheetIndex] : null;
            set
            {
                if (Sheets.IndexOf(value) >= 0)
                {
                    ActiveSheetIndex = Sheets.IndexOf(value);
                }
            }
        }

        /// <summary>
        /// Changing it ends a cell edit first, as the other ways out of a cell do.
        /// </summary>
        public int ActiveSheetIndex
        {
            get => activeSheetIndex;
            set
            {
                if (value != activeSheetIndex && value >= 0 && value < Sheets.Count)
                {
                    EndEdit(true);
                    activeSheetIndex = value;
                    ActiveSheetChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        internal void SheetRemoved(int index)
        {
            bool wasActive = index == activeSheetIndex;
            if (index < activeSheetIndex || (wasActive && index == Sheets.Count))
            {
                activeSheetIndex--;
            }
            if (wasActive)
            {
                ActiveSheetChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool AllowColumnMove { get; set; }
        public bool AllowColumnMoveMultiple { get; set; }
        public bool AllowDragDrop { get; set; }
        public bool AllowDragFill { get; set; }
        public bool AllowEditOverflow { get; set; }
        public bool AllowRowMove { get; set; }
        public bool AllowRowMoveMultiple { get; set; }
        public bool AllowSheetMove { get; set; }
        public bool AllowUserFormulas { get; set; }
        public bool AllowUserZoom { get; set; }
        public int BorderCollapse { get; set; }
        public bool DragFillDataOnly { get; set; }
        public Control EditingControl { get; internal set; }
        public bool EditModeReplace { get; set; }
        public int HorizontalScrollBarHeight { get; set; } = SystemInformation.HorizontalScrollBarHeight;
        public ScrollBarPolicy HorizontalScrollBarPolicy { get; set; } = ScrollBarPolicy.AsNeeded;
        public int VerticalScrollBarWidth { get; set; } = SystemInformation.VerticalScrollBarWidth;
        public ScrollBarPolicy VerticalScrollBarPolicy { get; set; } = ScrollBarPolicy.AsNeeded;
        public object InterfaceRenderer { get; set; } = new EnhancedInterfaceRenderer();
        public SpreadSkin Skin => new SpreadSkin { InterfaceRenderer = InterfaceRenderer };
        public DragFillMode RangeDragFillMode { get; set; }
        public ScaleMode SpreadScaleMode { get; set; }
        public bool TabStripInsertTab { get; set; }
        public TabStripPolicy TabStripPolicy { get; set; }
        public double TabStripRatio { get; set; } = 0.5;
        public VisualStyles VisualStyles { get; set; }

        public Cursor GetCursor(CursorType type) => cursors.TryGetValue(type, out Cursor cursor) ? cursor : Cursors.Default;

        public void SetCursor(CursorType type, Cursor cursor) => cursors[type] = cursor;

        public InputMap GetInputMap(InputMapMode mode)
        {
            if (!inputMaps.TryGetValue(mode, out InputMap map))
            {
                inputMaps[mode] = map = new InputMap();
            }
            return map;
        }

        public void LoadFormulas(bool recalculate)
        {
            if (recalculate && Sheets.Count > 0)
            {
                Sheets[0].RecalculateAll();
            }
        }

        private int ColumnHeaderHeight => ActiveSheet?.ColumnHeaderVisible == true ? (int)ActiveSheet.rowAxis.DefaultSize : 0;
        private int RowHeaderWidth => ActiveSheet?.RowHeaderVisible == true ? (int)ActiveSheet.RowHeader.Columns[0].Width : 0;
        private int BottomBar => HorizontalScrollBarPolicy == ScrollBarPolicy.Never && TabStripPolicy == TabStripPolicy.Never ? 0 : HorizontalScrollBarHeight;
        private int RightBar => VerticalScrollBarPolicy == ScrollBarPolicy.Never ? 0 : VerticalScrollBarWidth;

        /// <summary>
        /// This stub always reports one row and one column viewport, with viewport 0 active; in
        /// Spread the sheet can be split into several viewports, and these methods report how many
        /// there are and which one is active.
        /// </summary>
        public int GetRowViewportCount() => 1;
        public int GetColumnViewportCount() => 1;
        public int GetActiveRowViewportIndex() => 0;
        public int GetActiveColumnViewportIndex() => 0;

        /// <summary>
        /// This stub does nothing here; in Spread this removes the given split viewport.
        /// </summary>
        public void RemoveViewport(int rowViewportIndex, int columnViewportIndex)
        {
        }

        /// <summary>
        /// The viewport index is ignored in this stub, which has a single column header; Spread
        /// returns the header of the viewport asked for.
        /// </summary>
        public Rectangle GetColumnHeaderRectangle(int columnViewportIndex) => new Rectangle(CellArea.X, 0, CellArea.Width, CellArea.Y);

        /// <summary>
        /// The viewport index is ignored here as well; Spread returns the header of the viewport
        /// asked for.
        /// </summary>
        public Rectangle GetRowHeaderRectangle(int rowViewportIndex) => new Rectangle(0, CellArea.Y, CellArea.X, CellArea.Height);

        public Rectangle GetTabStripRectangle() => TabStripPolicy == TabStripPolicy.Never ? Rectangle.Empty
            : new Rectangle(0, Height - BottomBar, (int)(Width * TabStripRatio), BottomBar);

        /// <summary>
        /// The sheet's tab in the tab strip, each tab as wide as its name; empty when the tab is not in view.
        /// </summary>
        public Rectangle GetSheetTabRectangle(int sheetIndex)
        {
            Rectangle strip = GetTabStripRectangle();
            int x = strip.X;
            for (int i = 0; i < Sheets.Count && x < strip.Right; i++)
            {
                int width = TextRenderer.MeasureText(Sheets[i].SheetName, Font).Width + 12;
                if (i == sheetIndex)
                {
                    return new Rectangle(x, strip.Y, Math.Min(width, strip.Right - x), strip.Height);
                }
                x += Sheets[i].Visible ? width : 0;
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// The last row shown (even in part), given the control's height and the sheet's frozen and top rows.
        /// </summary>
        public int GetViewportBottomRow(int sheetIndex, int rowViewportIndex)
        {
            // The viewport index is ignored, so this stub always measures its single viewport;
            // Spread gives the bottom row of the viewport asked for.
            SheetView sheet = Sheets[sheetIndex];
            return LastLine(sheet, true, sheet.TopRow + sheet.FrozenRowCount);
        }

        public int GetViewportRightColumn(int sheetIndex, int columnViewportIndex)
        {
            // The viewport index is ignored here too, unlike Spread, which gives the right column
            // of the viewport asked for.
            SheetView sheet = Sheets[sheetIndex];
            return LastLine(sheet, false, sheet.LeftColumn + sheet.FrozenColumnCount);
        }

        /// <summary>
        /// The last row (column) shown, even in part, when the scrolled ones start at first; the frozen ones
        /// take their room first.
        /// </summary>
        private int LastLine(SheetView sheet, bool rows, int first)
        {
            int count = rows ? sheet.RowCount : sheet.ColumnCount, last = first;
            int room = (rows ? CellArea.Height : CellArea.Width) - Sum(sheet, rows, 0, rows ? sheet.FrozenRowCount : sheet.FrozenColumnCount);
            for (int used = LineSize(sheet, rows, last); used < room && last < count - 1;)
            {
                used += LineSize(sheet, rows, ++last);
            }
            return Math.Min(last, Math.Max(count - 1, 0));
        }

        public void ShowActiveCell(VerticalPosition vPosition, HorizontalPosition hPosition)
        {
            if (ActiveSheet != null)
            {
                ShowCell(0, 0, ActiveSheet.ActiveCell.Row.Index, ActiveSheet.ActiveCell.Column.Index, vPosition, hPosition);
            }
        }

        /// <summary>
        /// Scrolls the active sheet so the cell shows at the given place (Nearest: scrolls only when it is out of view).
        /// </summary>
        public void ShowCell(int rowViewportIndex, int columnViewportIndex, int row, int column, VerticalPosition vPosition, HorizontalPosition hPosition)
        {
            // Both viewport indexes are ignored, so this stub always scrolls its single viewport;
            // Spread scrolls the viewport asked for.
            SheetView sheet = ActiveSheet;
            if (sheet == null)
            {
                return;
            }
            int rows = sheet.FrozenRowCount, columns = sheet.FrozenColumnCount;
            sheet.TopRow = Scroll(sheet.TopRow, row - rows, first => LastLine(sheet, true, first + rows) - rows,
                vPosition == VerticalPosition.Top ? 0 : vPosition == VerticalPosition.Center ? 1 : vPosition == VerticalPosition.Bottom ? 2 : -1);
            sheet.LeftColumn = Scroll(sheet.LeftColumn, column - columns, first => LastLine(sheet, false, first + columns) - columns,
                hPosition == HorizontalPosition.Left ? 0 : hPosition == HorizontalPosition.Center ? 1 : hPosition == HorizontalPosition.Right ? 2 : -1);
            Invalidate();
        }

        /// <summary>
        /// The first scrolled line that shows the target at the start (0), middle (1), end (2) or anywhere (-1),
        /// given the last line shown from a first one.
        /// </summary>
        private static int Scroll(int first, int target, Func<int, int> last, int place)
        {
            if (target < 0 || (place == -1 && target >= first && target <= last(first)))
            {
                return first;
            }
            if (place == 0 || (place == -1 && target < first))
            {
                return target;
            }
            if (place == 1)
            {
                return Math.Max(0, target - (last(target) - target) / 2);
            }
            for (first = target; first > 0 && last(first - 1) >= target; first--)
            {
            }
            return first;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public event EventHandler ActiveSheetChanged;
        public event EventHandler<CellClickEventArgs> CellClick;
        public event EventHandler<CellClickEventArgs> CellDoubleClick;
        public event EventHandler<ChangeEventArgs> Change;
        public event EventHandler ClipboardChanging;
        public event EventHandler<DragMoveCompletedEventArgs> ColumnDragMoveCompleted;
        public event EventHandler<DragDropBlockEventArgs> DragDropBlock;
        public event EventHandler<DragFillBlockEventArgs> DragFillBlock;
        public event EventHandler<DragFillBlockCompletedEventArgs> DragFillBlockCompleted;
        public event EventHandler EditModeOff;
        public event EventHandler EditModeOn;
        public event EventHandler<EditModeStartingEventArgs> EditModeStarting;
        public event EventHandler<EnterCellEventArgs> EnterCell;
        public event EventHandler<LeaveCellEventArgs> LeaveCell;
        public event EventHandler<DragMoveCompletedEventArgs> RowDragMoveCompleted;
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;
        public event EventHandler<SheetTabClickEventArgs> SheetTabClick;
        public event EventHandler<SheetTabDoubleClickEventArgs> SheetTabDoubleClick;

        internal void OnCellClick(CellClickEventArgs e) => CellClick?.Invoke(this, e);
        internal void OnCellDoubleClick(CellClickEventArgs e) => CellDoubleClick?.Invoke(this, e);
        internal void OnChange(ChangeEventArgs e) => Change?.Invoke(this, e);
        internal void OnClipboardChanging(EventArgs e) => ClipboardChanging?.Invoke(this, e);
        internal void OnColumnDragMoveCompleted(DragMoveCompletedEventArgs e) => ColumnDragMoveCompleted?.Invoke(this, e);
        internal void OnDragDropBlock(DragDropBlockEventArgs e) => DragDropBlock?.Invoke(this, e);
        internal void OnDragFillBlock(DragFillBlockEventArgs e) => DragFillBlock?.Invoke(this, e);
        internal void OnDragFillBlockCompleted(DragFillBlockCompletedEventArgs e) => DragFillBlockCompleted?.Invoke(this, e);
        internal void OnEditModeStarting(EditModeStartingEventArgs e) => EditModeStarting?.Invoke(this, e);
        internal void OnEnterCell(EnterCellEventArgs e) => EnterCell?.Invoke(this, e);
        internal void OnLeaveCell(LeaveCellEventArgs e) => LeaveCell?.Invoke(this, e);
        internal void OnRowDragMoveCompleted(DragMoveCompletedEventArgs e) => RowDragMoveCompleted?.Invoke(this, e);
        internal void OnSelectionChanged(SelectionChangedEventArgs e) => SelectionChanged?.Invoke(this, e);
        internal void OnSelectionChanging(SelectionChangingEventArgs e) => SelectionChanging?.Invoke(this, e);
        internal void OnSheetTabClick(SheetTabClickEventArgs e) => SheetTabClick?.Invoke(this, e);
        internal void OnSheetTabDoubleClick(SheetTabDoubleClickEventArgs e) => SheetTabDoubleClick?.Invoke(this, e);

        public void Open(Stream stream) => SpreadXml.Open(this, stream);
        public void Open(string fileName) => SpreadXml.Open(this, fileName);
        /// <summary>
        /// The open flags are ignored in this stub, so every workbook loads the same way; Spread
        /// applies them when it reads the file.
        /// </summary>
        public void OpenExcel(Stream stream, ExcelOpenFlags flags) => ExcelIO.Open(this, stream);
        /// <summary>
        /// The flags are ignored here too, unlike Spread.
        /// </summary>
        public void OpenExcel(string fileName, ExcelOpenFlags excelOpenFlags) => ExcelIO.Open(this, fileName);
        public void PrintSheet(SheetView sheet) => PrintWriter.Print(sheet);
        public bool Save(string fileName, bool dataOnly) => SpreadXml.Save(this, fileName, dataOnly);
        public bool SaveExcel(Stream stream, ExcelSaveFlags flags) => ExcelIO.Save(Sheets, stream, flags);
    }

    /// <summary>
    /// The strip of sheet tabs.
    /// </summary>
    public class TabStrip
    {
        private readonly FpSpread spread;

        internal TabStrip(FpSpread spread)
        {
            this.spread = spread;
        }

        public SheetTab this[int index] => new SheetTab(spread.Sheets[index]);

        public SheetTab ActiveSheetTab => spread.ActiveSheet == null ? null : new SheetTab(spread.ActiveSheet);

        /// <summary>
        /// Whether a double click on a tab lets the user rename the sheet.
        /// </summary>
        public bool Editable { get; set; }
    }

    public class SheetTab
    {
        private readonly SheetView sheet;

        internal SheetTab(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public Color BackColor
        {
            get => sheet.TabColor;
            set => sheet.TabColor = value;
        }
    }

    public class SpreadSkin
    {
        public object InterfaceRenderer { get; set; }
    }

    /// <summary>
    /// The look of the grid's parts; the colours of the active sheet's tab.
    /// </summary>
    public class EnhancedInterfaceRenderer
    {
        public Color SheetTabLowerActiveColor { get; set; }
        public Color SheetTabUpperActiveColor { get; set; }
    }

    public enum InputMapMode
    {
        WhenFocused,
        WhenAncestorOfFocused
    }

    public class Keystroke
    {
        public Keystroke(Keys key, Keys modifiers)
        {
            Key = key;
            Modifiers = modifiers;
        }

        public Keys Key { get; }
        public Keys Modifiers { get; }
    }

    /// <summary>
    /// Which grid action a key does.
    /// </summary>
    public class InputMap
    {
        private readonly Dictionary<Keys, SpreadActions> actions = new Dictionary<Keys, SpreadActions>();

        public void Put(Keystroke keystroke, SpreadActions action)
        {
            actions[keystroke.Key | keystroke.Modifiers] = action;
        }

        /// <summary>
        /// The action put for the key with its modifiers; the fallback when there is none.
        /// </summary>
        internal SpreadActions Get(Keys keyData, SpreadActions fallback) => actions.TryGetValue(keyData, out SpreadActions action) ? action : fallback;
    }
}
