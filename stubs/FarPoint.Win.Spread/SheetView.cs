// Stand-in for the FarPoint grid's sheet: its cells, rows, columns, styles, merged cells, selections and view settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public class SheetViewPropertyChangeEventArgs : EventArgs
    {
        public SheetViewPropertyChangeEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    public delegate void SheetViewPropertyChangeEventHandler(object sender, SheetViewPropertyChangeEventArgs e);

    public class SheetModels
    {
        private readonly SheetView sheet;
        private ISheetDataModel data;

        internal SheetModels(SheetView sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// The cells' values, formulas, notes and tags; the sheet's row and column counts are the model's.
        /// </summary>
        public ISheetDataModel Data
        {
            get => data;
            set
            {
                data = value;
                ((DefaultSheetDataModel)value).Sheet = sheet;
            }
        }

        public ISheetStyleModel Style { get; internal set; }
    }

    /// <summary>
    /// A key for sorting: the row or column (counted from the sorted block's first) whose values order the others.
    /// </summary>
    public class SortInfo
    {
        public SortInfo(int index, bool ascending, IComparer comparer)
        {
            Index = index;
            Ascending = ascending;
            Comparer = comparer ?? System.Collections.Comparer.Default;
        }

        public int Index { get; }
        public bool Ascending { get; }
        public IComparer Comparer { get; }
    }

    public partial class SheetView : IDisposable, ISupportInitialize
    {
        private static readonly GeneralCellType General = new GeneralCellType();
        private string sheetName;
        internal FpSpread spread;
        internal Axis rowAxis;
        internal Axis columnAxis;
        internal Axis headerAxis;
        internal List<CellRange> spans;
        private readonly List<CellRange> selections = new List<CellRange>();
        internal readonly List<FunctionInfo> customFunctions = new List<FunctionInfo>();
        private int activeRow;
        private int activeColumn;

        /// <summary>
        /// The first row and column scrolled into view after the frozen ones.
        /// </summary>
        internal int TopRow;
        internal int LeftColumn;

        /// <summary>
        /// The colour of the sheet's tab; empty for the strip's own.
        /// </summary>
        internal Color TabColor;

        public SheetView() : this("Sheet1")
        {
        }

        public SheetView(string sheetName)
        {
            this.sheetName = sheetName;
            Models = new SheetModels(this);
            Cells = new Cells(this);
            Rows = new Rows(this);
            Reset();
        }

        public event SheetViewPropertyChangeEventHandler PropertyChanged;

        public string SheetName
        {
            get => sheetName;
            set
            {
                if (sheetName != value)
                {
                    sheetName = value;
                    PropertyChanged?.Invoke(this, new SheetViewPropertyChangeEventArgs("SheetName"));
                }
            }
        }

        public FpSpread FpSpread => spread;
        public SheetModels Models { get; }
        internal DefaultSheetDataModel Data => (DefaultSheetDataModel)Models.Data;
        internal DefaultSheetStyleModel StyleModel => (DefaultSheetStyleModel)Models.Style;
        public Cells Cells { get; }
        public Rows Rows { get; }
        public Columns Columns { get; private set; }
        public RowHeader RowHeader { get; private set; }
        public StyleInfo DefaultStyle { get; private set; }
        public NamedStyleCollection NamedStyles { get; private set; }
        public PSObject NotesContainer { get; private set; }
        public PrintInfo PrintInfo { get; set; }
        public bool Visible { get; set; }
        public bool Protect { get; set; }
        public OperationMode OperationMode { get; set; }
        public bool AllowNoteEdit { get; set; }
        public bool AutoUpdateNotes { get; set; }
        public bool ColumnHeaderVisible { get; set; }
        public bool RowHeaderVisible { get; set; }
        public bool DisplayZero { get; set; }
        public int FrozenColumnCount { get; set; }
        public int FrozenRowCount { get; set; }
        public float ZoomFactor { get; set; }
        public GridLine HorizontalGridLine { get; set; }
        public GridLine VerticalGridLine { get; set; }
        public Color SelectionBackColor { get; set; }
        public Color SelectionForeColor { get; set; }
        public SelectionPolicy SelectionPolicy { get; set; }
        public SelectionStyles SelectionStyle { get; set; }
        public SelectionUnit SelectionUnit { get; set; }
        public int StartingColumnNumber { get; set; }
        public int StartingRowNumber { get; set; }
        public object Tag { get; set; }

        public bool AutoCalculation
        {
            get => Data.AutoCalculation;
            set => Data.AutoCalculation = value;
        }

        /// <summary>
        /// Back to a blank sheet of 500 rows and 26 columns with default settings; the name stays.
        /// </summary>
        public void Reset()
        {
            Models.Data = new DefaultSheetDataModel(500, 26);
            Models.Style = new DefaultSheetStyleModel();
            rowAxis = new Axis(true, 20);
            columnAxis = new Axis(false, 64);
            headerAxis = new Axis(false, 40);
            Columns = new Columns(this, columnAxis, () => ColumnCount);
            RowHeader = new RowHeader(this);
            DefaultStyle = new StyleInfo();
            NamedStyles = new NamedStyleCollection();
            NotesContainer = new PSObject { ContainedObjects = new PSObjectCollection(this) };
            PrintInfo = new PrintInfo();
            spans = new List<CellRange>();
            selections.Clear();
            customFunctions.Clear();
            activeRow = activeColumn = TopRow = LeftColumn = FrozenRowCount = FrozenColumnCount = 0;
            Visible = ColumnHeaderVisible = RowHeaderVisible = DisplayZero = true;
            Protect = AllowNoteEdit = AutoUpdateNotes = false;
            OperationMode = OperationMode.Normal;
            ZoomFactor = 1;
            HorizontalGridLine = VerticalGridLine = new GridLine(GridLineType.Flat);
            SelectionBackColor = SelectionForeColor = TabColor = Color.Empty;
            SelectionPolicy = SelectionPolicy.Range;
            SelectionStyle = SelectionStyles.Both;
            SelectionUnit = SelectionUnit.Cell;
            StartingColumnNumber = StartingRowNumber = 1;
            Tag = null;
        }

        /// <summary>
        /// Setting it adds rows at the end or removes the last ones.
        /// </summary>
        public int RowCount
        {
            get => Data.RowCount;
            set => Shift(true, Math.Min(value, RowCount), value - RowCount);
        }

        public int ColumnCount
        {
            get => Data.ColumnCount;
            set => Shift(false, Math.Min(value, ColumnCount), value - ColumnCount);
        }

        public void AddRows(int row, int count) => Shift(true, row, count);
        public void RemoveRows(int row, int count) => Shift(true, row, -count);
        public void AddColumns(int column, int count) => Shift(false, column, count);
        public void RemoveColumns(int column, int count) => Shift(false, column, -count);

        /// <summary>
        /// Inserts (count above 0) or removes (count below 0) rows or columns at index: the cells, styles, sizes and
        /// merged cells after it move along.
        /// </summary>
        internal void Shift(bool rows, int index, int count)
        {
            if (count < 0)
            {
                count = -Math.Min(-count, (rows ? RowCount : ColumnCount) - index);
            }
            if (count == 0 || index < 0)
            {
                return;
            }
            StyleModel.cells = DefaultSheetDataModel.ShiftKeys(StyleModel.cells, rows, index, count);
            (rows ? rowAxis : columnAxis).Shift(index, count);
            var moved = new List<CellRange>();
            foreach (CellRange span in spans)
            {
                int start = rows ? span.Row : span.Column, size = rows ? span.RowCount : span.ColumnCount;
                if (count > 0)
                {
                    if (index <= start)
                    {
                        start += count;
                    }
                    else if (index < start + size)
                    {
                        size += count;
                    }
                }
                else
                {
                    int end = index - count;
                    size -= Math.Max(0, Math.Min(start + size, end) - Math.Max(start, index));
                    start = start >= end ? start + count : start >= index ? index : start;
                }
                CellRange range = rows ? new CellRange(start, span.Column, size, span.ColumnCount) : new CellRange(span.Row, start, span.RowCount, size);
                if (range.RowCount > 0 && range.ColumnCount > 0 && range.RowCount * range.ColumnCount > 1)
                {
                    moved.Add(range);
                }
            }
            spans = moved;
            Data.Shift(rows, index, count);
        }

        internal void Each(int row, int column, int row2, int column2, Action<int, int> action)
        {
            for (int r = row; r <= row2; r++)
            {
                for (int c = column; c <= column2; c++)
                {
                    action(r, c);
                }
            }
        }

        public object GetValue(int row, int column) => Data.GetValue(row, column);
        public void SetValue(int row, int column, object value) => Data.SetValue(row, column, value);
        public void SetValue(int row, int column, object value, bool flag) => Data.SetValue(row, column, value);
        public string GetFormula(int row, int column) => Data.GetFormula(row, column);
        public void SetFormula(int row, int column, string formula) => Data.SetFormula(row, column, formula);
        public string GetNote(int row, int column) => Data.GetNote(row, column);
        public void SetNote(int row, int column, string note) => Data.SetNote(row, column, note);
        public object GetTag(int row, int column) => Data.GetTag(row, column);
        public void SetTag(int row, int column, object tag) => Data.SetTag(row, column, tag);

        /// <summary>
        /// The value as the cell's cell type shows it (general when it has none); zero shows as "" without DisplayZero.
        /// </summary>
        public string GetText(int row, int column)
        {
            object value = GetValue(row, column);
            if (!DisplayZero && BaseCellType.IsNumber(value) && Convert.ToDouble(value) == 0)
            {
                return "";
            }
            ICellType type = Cells[row, column].CellType ?? General;
            return (type is BaseCellType b ? b.Format(value) : Convert.ToString(value)) ?? "";
        }

        /// <summary>
        /// Stores the value the cell's cell type reads from the text; "" or null clears it.
        /// </summary>
        public void SetText(int row, int column, string text)
        {
            ICellType type = Cells[row, column].CellType ?? General;
            SetValue(row, column, string.IsNullOrEmpty(text) ? null : type is EditBaseCellType e ? e.Parse(text) : text);
        }

        public object[,] GetArray(int row, int column, int rowCount, int columnCount)
        {
            var values = new object[rowCount, columnCount];
            Each(0, 0, rowCount - 1, columnCount - 1, (r, c) => values[r, c] = GetValue(row + r, column + c));
            return values;
        }

        public int NonEmptyRowCount => Data.Last(true) + 1;
        public int NonEmptyColumnCount => Data.Last(false) + 1;
        /// <summary>
        /// The flags are ignored in this stub, so both methods give the same result whatever is
        /// asked for, unlike the grid, which counts only the kinds of cell content the flags name.
        /// </summary>
        public int GetLastNonEmptyRow(NonEmptyItemFlag flags) => Data.Last(true);
        public int GetLastNonEmptyColumn(NonEmptyItemFlag flags) => Data.Last(false);

        internal StyleInfo OwnStyle(int row, int column)
        {
            if (!StyleModel.cells.TryGetValue((row, column), out StyleInfo style))
            {
                StyleModel.cells[(row, column)] = style = new StyleInfo();
            }
            return style;
        }

        internal NamedStyle NamedStyle(string name)
        {
            return string.IsNullOrEmpty(name) ? null : spread?.NamedStyles[name] ?? NamedStyles[name];
        }

        /// <summary>
        /// The first setting found in the cell's own style, its named style, its row's, its column's and the
        /// sheet's default style (and the default's named style); null when none sets it.
        /// </summary>
        internal object Resolve(int row, int column, Func<StyleInfo, object> get)
        {
            StyleModel.cells.TryGetValue((row, column), out StyleInfo own);
            var chain = new[] { own, NamedStyle(own?.Parent), rowAxis.Get(row)?.Style, columnAxis.Get(column)?.Style, DefaultStyle, NamedStyle(DefaultStyle.Parent) };
            return chain.Where(s => s != null).Select(get).FirstOrDefault(v => v != null);
        }

        /// <summary>
        /// A copy of the style the cell sets itself.
        /// </summary>
        public StyleInfo GetStyleInfo(int row, int column)
        {
            return StyleModel.cells.TryGetValue((row, column), out StyleInfo style) ? new StyleInfo(style) : new StyleInfo();
        }

        public void SetStyleInfo(int row, int column, StyleInfo style)
        {
            if (style == null)
            {
                StyleModel.cells.Remove((row, column));
            }
            else
            {
                StyleModel.cells[(row, column)] = new StyleInfo(style);
            }
        }

        public bool GetRowVisible(int row) => rowAxis.Visible(row);
        public void SetRowVisible(int row, bool visible) => Rows[row].Visible = visible;
        public bool GetColumnVisible(int column) => columnAxis.Visible(column);
        public void SetColumnVisible(int column, bool visible) => Columns[column].Visible = visible;
        public float GetRowHeight(int row) => rowAxis.Size(row);
        public float GetColumnWidth(int column) => columnAxis.Size(column);

        /// <summary>
        /// The merged cell starting at the cell; null when none starts there.
        /// </summary>
        internal CellRange SpanAt(int row, int column) => spans.FirstOrDefault(s => s.Row == row && s.Column == column);

        internal void SetSpan(int row, int column, int rowCount, int columnCount)
        {
            spans.RemoveAll(s => s.Row == row && s.Column == column);
            if (rowCount * columnCount > 1)
            {
                AddSpanCell(row, column, rowCount, columnCount);
            }
        }

        /// <summary>
        /// Merges the block into one cell, replacing the merged cells it overlaps.
        /// </summary>
        public void AddSpanCell(int row, int column, int rowCount, int columnCount)
        {
            spans.RemoveAll(s => s.Intersects(row, column, rowCount, columnCount));
            spans.Add(new CellRange(row, column, rowCount, columnCount));
        }

        /// <summary>
        /// The merged cell covering the cell; null when it is in none.
        /// </summary>
        public CellRange GetSpanCell(int row, int column) => spans.FirstOrDefault(s => s.Contains(row, column));

        public Cell ActiveCell => Cells[activeRow, activeColumn];
        public Row ActiveRow => Rows[activeRow];
        public Column ActiveColumn => Columns[activeColumn];

        public void SetActiveCell(int row, int column) => SetActiveCell(row, column, false);

        public void SetActiveCell(int row, int column, bool clearSelection)
        {
            activeRow = row;
            activeColumn = column;
            if (clearSelection)
            {
                ClearSelection();
            }
        }

        public int SelectionCount => selections.Count;

        public CellRange GetSelection(int index)
        {
            return index < selections.Count ? new CellRange(selections[index].Row, selections[index].Column, selections[index].RowCount, selections[index].ColumnCount) : null;
        }

        /// <summary>
        /// Selects the block; unless the policy is MultiRange, it replaces the selection.
        /// </summary>
        public void AddSelection(int row, int column, int rowCount, int columnCount)
        {
            if (SelectionPolicy != SelectionPolicy.MultiRange)
            {
                selections.Clear();
            }
            selections.Add(new CellRange(row, column, rowCount, columnCount));
            SelectionChanged(selections.Last());
        }

        /// <summary>
        /// Drops the selected blocks lying inside the block.
        /// </summary>
        public void RemoveSelection(int row, int column, int rowCount, int columnCount)
        {
            var range = new CellRange(row, column, rowCount, columnCount);
            if (selections.RemoveAll(range.Contains) > 0)
            {
                SelectionChanged(range);
            }
        }

        public void ClearSelection()
        {
            if (selections.Count > 0)
            {
                selections.Clear();
                SelectionChanged(new CellRange(activeRow, activeColumn, 1, 1));
            }
        }

        private void SelectionChanged(CellRange range)
        {
            spread?.OnSelectionChanged(new SelectionChangedEventArgs { Range = range });
        }

        /// <summary>
        /// The first selected block (whole rows or columns made concrete), else the active cell.
        /// </summary>
        internal CellRange SelectedRange()
        {
            CellRange s = GetSelection(0) ?? new CellRange(activeRow, activeColumn, 1, 1);
            return Whole(s.Row, s.Column, s.RowCount, s.ColumnCount);
        }

        private CellRange Whole(int row, int column, int rowCount, int columnCount)
        {
            return new CellRange(Math.Max(row, 0), Math.Max(column, 0), row < 0 ? RowCount : rowCount, column < 0 ? ColumnCount : columnCount);
        }

        /// <summary>
        /// Clears the values and formulas of the block; unless dataOnly, also its notes, tags, styles and merged cells.
        /// </summary>
        public void ClearRange(int row, int column, int rowCount, int columnCount, bool dataOnly)
        {
            CellRange range = Whole(row, column, rowCount, columnCount);
            if (dataOnly)
            {
                Data.ClearData(range.Row, range.Column, range.RowCount, range.ColumnCount);
                return;
            }
            StyleModel.Clear(range.Row, range.Column, range.RowCount, range.ColumnCount);
            spans.RemoveAll(range.Contains);
            Data.Clear(range.Row, range.Column, range.RowCount, range.ColumnCount, i => { i.Value = i.Formula = i.Note = null; i.Tag = null; });
        }

        public void CopyRange(int fromRow, int fromColumn, int toRow, int toColumn, int rowCount, int columnCount, bool dataOnly)
        {
            CellInfoRange.Take(this, fromRow, fromColumn, rowCount, columnCount).Paste(this, toRow, toColumn, Options(dataOnly));
        }

        public void MoveRange(int fromRow, int fromColumn, int toRow, int toColumn, int rowCount, int columnCount, bool dataOnly)
        {
            CellInfoRange block = CellInfoRange.Take(this, fromRow, fromColumn, rowCount, columnCount);
            ClearRange(fromRow, fromColumn, rowCount, columnCount, dataOnly);
            block.Paste(this, toRow, toColumn, Options(dataOnly));
        }

        private static ClipboardPasteOptions Options(bool dataOnly)
        {
            return dataOnly ? ClipboardPasteOptions.Values | ClipboardPasteOptions.Formulas : ClipboardPasteOptions.All;
        }

        /// <summary>
        /// showIndicator is ignored in this stub, unlike the grid, which draws a sort indicator in
        /// the key column's header when it is true.
        /// </summary>
        public bool SortRows(int keyColumn, bool ascending, bool showIndicator)
        {
            return SortRange(0, 0, RowCount, ColumnCount, true, new[] { new SortInfo(keyColumn, ascending, null) });
        }

        public bool SortColumns(int keyRow, bool ascending)
        {
            return SortRange(0, 0, RowCount, ColumnCount, false, new[] { new SortInfo(keyRow, ascending, null) });
        }

        /// <summary>
        /// Reorders the block's rows (byRows) or columns by the values in the key columns (rows) of the sort infos;
        /// empty keys go last, numbers before text.
        /// </summary>
        public bool SortRange(int row, int column, int rowCount, int columnCount, bool byRows, SortInfo[] sortInfo)
        {
            int lines = byRows ? rowCount : columnCount;
            Func<int, SortInfo, object> key = (i, s) => byRows ? GetValue(row + i, column + s.Index) : GetValue(row + s.Index, column + i);
            int[] order = Enumerable.Range(0, lines).ToArray();
            var keys = order.Select(i => sortInfo.Select(s => key(i, s)).ToArray()).ToArray();
            order = order.OrderBy(i => i, Comparer<int>.Create((a, b) =>
            {
                for (int k = 0; k < sortInfo.Length; k++)
                {
                    int result = Compare(keys[a][k], keys[b][k], sortInfo[k]);
                    if (result != 0)
                    {
                        return result;
                    }
                }
                return 0;
            })).ToArray();
            var blocks = order.Select(i => byRows ? CellInfoRange.Take(this, row + i, column, 1, columnCount) : CellInfoRange.Take(this, row, column + i, rowCount, 1)).ToList();
            for (int i = 0; i < lines; i++)
            {
                blocks[i].Paste(this, byRows ? row + i : row, byRows ? column : column + i, ClipboardPasteOptions.All);
            }
            return true;
        }

        private static int Compare(object a, object b, SortInfo info)
        {
            bool emptyA = a == null || a as string == "", emptyB = b == null || b as string == "";
            if (emptyA || emptyB)
            {
                return emptyA == emptyB ? 0 : emptyA ? 1 : -1;
            }
            bool numberA = BaseCellType.IsNumber(a), numberB = BaseCellType.IsNumber(b);
            int result = numberA && numberB ? Convert.ToDouble(a).CompareTo(Convert.ToDouble(b))
                : numberA != numberB ? (numberA ? -1 : 1) : info.Comparer.Compare(a, b);
            return info.Ascending ? result : -result;
        }

        /// <summary>
        /// Copies the selection (or the active cell) to the grid's clipboard, raising ClipboardChanging first.
        /// </summary>
        public void ClipboardCopy(ClipboardCopyOptions options)
        {
            // The options are ignored, and the block goes to FpSpread.Clipboard in this process
            // rather than to the Windows clipboard, unlike the grid, which copies to the system
            // clipboard in the form the options name.
            CellRange range = SelectedRange();
            spread?.OnClipboardChanging(EventArgs.Empty);
            FpSpread.Clipboard = CellInfoRange.Take(this, range.Row, range.Column, range.RowCount, range.ColumnCount);
        }

        /// <summary>
        /// Pastes the CellInfoRange the data holds (if any) at the range's top left.
        /// </summary>
        public void ClipboardPaste(ClipboardPasteOptions options, IDataObject data, CellRange range)
        {
            (data.GetData(typeof(CellInfoRange)) as CellInfoRange)?.Paste(this, Math.Max(range.Row, 0), Math.Max(range.Column, 0), options);
        }

        public void AddCustomFunction(FunctionInfo functionInfo)
        {
            customFunctions.RemoveAll(f => string.Equals(f.Name, functionInfo.Name, StringComparison.OrdinalIgnoreCase));
            customFunctions.Add(functionInfo);
        }

        public void ClearCustomFunctions() => customFunctions.Clear();

        public void Recalculate() => DefaultSheetDataModel.Recalculate(new[] { Data });

        public void RecalculateAll() => DefaultSheetDataModel.Recalculate(Data.Workbook);

        public void LoadFormulas(bool recalculate)
        {
            if (recalculate)
            {
                RecalculateAll();
            }
        }

        public bool Open(Stream stream) => SpreadXml.Open(this, stream);
        public bool Save(string strFileName, bool dataOnly) => SpreadXml.Save(this, strFileName, dataOnly);

        public void Dispose()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
