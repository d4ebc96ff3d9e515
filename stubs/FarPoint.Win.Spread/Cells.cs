// Stand-in for the FarPoint grid's cells: a cell or block of a sheet; a block's setters apply to each of its cells.
using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    public class Cells
    {
        private readonly SheetView sheet;

        internal Cells(SheetView sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// The owning SheetView.
        /// </summary>
        public object Parent => sheet;

        public Cell this[int row, int column] => new Cell(sheet, row, column, row, column);

        public Cell this[int row, int column, int row2, int column2] => new Cell(sheet, row, column, row2, column2);

        /// <summary>
        /// A cell or block by address, such as "B2" or "$A$1:C3"; null when the text is no address.
        /// </summary>
        public Cell this[string address]
        {
            get
            {
                Match m = Regex.Match(address ?? "", @"^\$?([A-Za-z]+)\$?(\d+)(?::\$?([A-Za-z]+)\$?(\d+))?$");
                if (!m.Success)
                {
                    return null;
                }
                int row = int.Parse(m.Groups[2].Value) - 1, column = ColumnIndex(m.Groups[1].Value);
                return m.Groups[3].Success
                    ? new Cell(sheet, row, column, int.Parse(m.Groups[4].Value) - 1, ColumnIndex(m.Groups[3].Value))
                    : this[row, column];
            }
        }

        public Cell Get(int row, int column)
        {
            return this[row, column];
        }

        private static int ColumnIndex(string letters)
        {
            int index = 0;
            foreach (char c in letters.ToUpperInvariant())
            {
                index = index * 26 + c - 'A' + 1;
            }
            return index - 1;
        }

        /// <summary>
        /// A column's letters: 0 gives "A", 26 gives "AA".
        /// </summary>
        internal static string ColumnName(int column)
        {
            string name = "";
            for (column++; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }
    }

    public class Cell
    {
        private readonly SheetView sheet;
        private readonly int row;
        private readonly int column;
        private readonly int row2;
        private readonly int column2;

        internal Cell(SheetView sheet, int row, int column, int row2, int column2)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            this.row2 = row2;
            this.column2 = column2;
        }

        public Cells Parent => sheet.Cells;

        public Row Row => new Row(sheet, sheet.rowAxis, row, row2);

        public Column Column => new Column(sheet, sheet.columnAxis, column, column2);

        private void Each(Action<int, int> action)
        {
            sheet.Each(row, column, row2, column2, action);
        }

        private void Style(Action<StyleInfo> set)
        {
            Each((r, c) => set(sheet.OwnStyle(r, c)));
        }

        public object Value
        {
            get => sheet.GetValue(row, column);
            set => Each((r, c) => sheet.SetValue(r, c, value));
        }

        public string Text
        {
            get => sheet.GetText(row, column);
            set => Each((r, c) => sheet.SetText(r, c, value));
        }

        public string Formula
        {
            get => sheet.GetFormula(row, column);
            set => Each((r, c) => sheet.SetFormula(r, c, value));
        }

        public string Note
        {
            get => sheet.GetNote(row, column);
            set => Each((r, c) => sheet.SetNote(r, c, value));
        }

        public object Tag
        {
            get => sheet.GetTag(row, column);
            set => Each((r, c) => sheet.SetTag(r, c, value));
        }

        /// <summary>
        /// The format info that reads the cell's value: numbers' or dates' of the current culture, else null.
        /// </summary>
        public IFormatProvider ParseFormatInfo
        {
            get
            {
                object value = Value;
                return value is DateTime ? DateTimeFormatInfo.CurrentInfo : BaseCellType.IsNumber(value) ? NumberFormatInfo.CurrentInfo : (IFormatProvider)null;
            }
        }

        /// <summary>
        /// The cell type set by the cell, its named style, row, column or the sheet's default; null when none sets one.
        /// </summary>
        public ICellType CellType
        {
            get => (ICellType)sheet.Resolve(row, column, s => s.cellType);
            set => Style(s => s.cellType = value);
        }

        /// <summary>
        /// The named style supplying what the cell doesn't set; "" for none.
        /// </summary>
        public string StyleName
        {
            get => sheet.StyleModel.cells.TryGetValue((row, column), out StyleInfo s) ? s.Parent ?? "" : "";
            set => Style(s => s.Parent = value);
        }

        public Color BackColor
        {
            get => (Color?)sheet.Resolve(row, column, s => s.backColor) ?? Color.Empty;
            set => Style(s => s.BackColor = value);
        }

        public Color ForeColor
        {
            get => (Color?)sheet.Resolve(row, column, s => s.foreColor) ?? Color.Empty;
            set => Style(s => s.ForeColor = value);
        }

        /// <summary>
        /// The cell's font, falling back to the grid's.
        /// </summary>
        public Font Font
        {
            get => (Font)sheet.Resolve(row, column, s => s.font) ?? sheet.FpSpread?.Font;
            set => Style(s => s.font = value);
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get => (CellHorizontalAlignment?)sheet.Resolve(row, column, s => s.horizontalAlignment) ?? CellHorizontalAlignment.General;
            set => Style(s => s.horizontalAlignment = value);
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get => (CellVerticalAlignment?)sheet.Resolve(row, column, s => s.verticalAlignment) ?? CellVerticalAlignment.General;
            set => Style(s => s.verticalAlignment = value);
        }

        public IBorder Border
        {
            get => (IBorder)sheet.Resolve(row, column, s => s.border);
            set => Style(s => s.border = value);
        }

        /// <summary>
        /// Locked by the cell, its named style, its row or its column; takes effect while the sheet is protected.
        /// </summary>
        public bool Locked
        {
            get => (bool?)sheet.Resolve(row, column, s => s.locked) ?? false;
            set => Style(s => s.locked = value);
        }

        public NoteStyle NoteStyle
        {
            get => (NoteStyle?)sheet.Resolve(row, column, s => s.noteStyle) ?? NoteStyle.PopupNote;
            set => Style(s => s.noteStyle = value);
        }

        public Size NoteIndicatorSize
        {
            get => (Size?)sheet.Resolve(row, column, s => s.noteIndicatorSize) ?? new Size(5, 5);
            set => Style(s => s.noteIndicatorSize = value);
        }

        /// <summary>
        /// The number of rows the merged cell starting here covers; 1 for a cell starting no merge.
        /// </summary>
        public int RowSpan
        {
            get => sheet.SpanAt(row, column)?.RowCount ?? 1;
            set => Each((r, c) => sheet.SetSpan(r, c, value, sheet.SpanAt(r, c)?.ColumnCount ?? 1));
        }

        public int ColumnSpan
        {
            get => sheet.SpanAt(row, column)?.ColumnCount ?? 1;
            set => Each((r, c) => sheet.SetSpan(r, c, sheet.SpanAt(r, c)?.RowCount ?? 1, value));
        }

        public void Invalidate()
        {
            sheet.FpSpread?.Invalidate();
        }

        public void ResetBackColor() => Style(s => s.backColor = null);
        public void ResetCellType() => Style(s => s.cellType = null);
        public void ResetFont() => Style(s => s.font = null);
        public void ResetForeColor() => Style(s => s.foreColor = null);
        public void ResetHorizontalAlignment() => Style(s => s.horizontalAlignment = null);
        public void ResetLocked() => Style(s => s.locked = null);
        public void ResetFormula() => Each((r, c) => sheet.SetFormula(r, c, null));
        public void ResetNote() => Each((r, c) => sheet.SetNote(r, c, null));
        public void ResetTag() => Each((r, c) => sheet.SetTag(r, c, null));
        public void ResetValue() => Each((r, c) => sheet.SetValue(r, c, null));
    }
}
