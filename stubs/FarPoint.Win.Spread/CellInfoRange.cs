// Stand-in for the FarPoint grid's clipboard contents: a copy of a block of cells (data, styles, merged cells) to paste elsewhere.
using System.Collections.Generic;
using System.Linq;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public enum ClipboardCopyOptions
    {
        All
    }

    [System.Flags]
    public enum ClipboardPasteOptions
    {
        Values = 1,
        Formulas = 2,
        Formatting = 4,

        /// <summary>
        /// Values, formulas and formatting, and the notes and tags that the three alone (7) leave.
        /// </summary>
        All = 15
    }

    public class RowClipInfoRange
    {
    }

    public class ColumnClipInfoRange
    {
    }

    public class CellInfoRange
    {
        internal int rowCount;
        internal int columnCount;
        private readonly Dictionary<(int, int), DefaultSheetDataModel.Item> data = new Dictionary<(int, int), DefaultSheetDataModel.Item>();
        private readonly Dictionary<(int, int), StyleInfo> styles = new Dictionary<(int, int), StyleInfo>();
        private readonly List<CellRange> spans = new List<CellRange>();

        internal static CellInfoRange Take(SheetView sheet, int row, int column, int rowCount, int columnCount)
        {
            var block = new CellInfoRange { rowCount = rowCount, columnCount = columnCount };
            var range = new CellRange(row, column, rowCount, columnCount);
            foreach (var pair in sheet.Data.items.Where(p => range.Contains(p.Key.Item1, p.Key.Item2)))
            {
                block.data[(pair.Key.Item1 - row, pair.Key.Item2 - column)] = pair.Value.Copy();
            }
            foreach (var pair in sheet.StyleModel.cells.Where(p => range.Contains(p.Key.Item1, p.Key.Item2)))
            {
                block.styles[(pair.Key.Item1 - row, pair.Key.Item2 - column)] = new StyleInfo(pair.Value);
            }
            block.spans.AddRange(sheet.spans.Where(range.Contains).Select(s => new CellRange(s.Row - row, s.Column - column, s.RowCount, s.ColumnCount)));
            return block;
        }

        public static CellInfoRange FromCellRange(SheetView sheet, CellRange range, out RowClipInfoRange rowInfo, out ColumnClipInfoRange columnInfo)
        {
            rowInfo = new RowClipInfoRange();
            columnInfo = new ColumnClipInfoRange();
            return Take(sheet, range.Row, range.Column, range.RowCount, range.ColumnCount);
        }

        /// <summary>
        /// Puts the block with its top left at the cell, empty cells included. Values: the values, leaving formulas as
        /// they are (so a values step after a formulas step keeps them); Formulas: formulas with their values;
        /// Formatting: styles and merged cells (those inside the block's place give way to the block's, as Take takes
        /// only those inside); All: also notes and tags.
        /// </summary>
        internal void Paste(SheetView sheet, int row, int column, ClipboardPasteOptions options)
        {
            bool values = (options & ClipboardPasteOptions.Values) != 0, formulas = (options & ClipboardPasteOptions.Formulas) != 0;
            bool formatting = (options & ClipboardPasteOptions.Formatting) != 0, all = options == ClipboardPasteOptions.All;
            sheet.Each(0, 0, rowCount - 1, columnCount - 1, (r, c) =>
            {
                data.TryGetValue((r, c), out DefaultSheetDataModel.Item source);
                DefaultSheetDataModel.Item target = sheet.Data.Get(row + r, column + c, true);
                if (formulas || values)
                {
                    target.Value = source?.Value;
                }
                if (formulas)
                {
                    target.Formula = source?.Formula;
                }
                if (all)
                {
                    target.Note = source?.Note;
                    target.Tag = source?.Tag;
                }
                if (target.IsEmpty)
                {
                    sheet.Data.items.Remove((row + r, column + c));
                }
                if (formatting)
                {
                    sheet.SetStyleInfo(row + r, column + c, styles.TryGetValue((r, c), out StyleInfo style) ? style : null);
                }
            });
            if (formatting)
            {
                sheet.spans.RemoveAll(new CellRange(row, column, rowCount, columnCount).Contains);
                spans.ForEach(s => sheet.AddSpanCell(s.Row + row, s.Column + column, s.RowCount, s.ColumnCount));
            }
            if (formulas || values)
            {
                sheet.Data.Updated(row, column, rowCount, columnCount);
            }
        }
    }
}
