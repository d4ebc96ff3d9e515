// Stand-in for the FarPoint grid's data model: the values, formulas, notes and tags of a sheet's cells.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using FarPoint.CalcEngine;

namespace FarPoint.Win.Spread.Model
{
    public enum SheetDataModelEventType
    {
        ColumnsAdded,
        ColumnsRemoved,
        RowsAdded,
        RowsRemoved,
        CellsUpdated
    }

    public enum NonEmptyItemFlag
    {
        Data
    }

    public class SheetDataModelEventArgs : EventArgs
    {
        public SheetDataModelEventArgs(SheetDataModelEventType type, int row, int column, int rowCount, int columnCount)
        {
            Type = type;
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int Column { get; }
        public int ColumnCount { get; }
        public int Row { get; }
        public int RowCount { get; }
        public SheetDataModelEventType Type { get; }
    }

    public delegate void SheetDataModelEventHandler(object sender, SheetDataModelEventArgs e);

    /// <summary>
    /// This stub interface declares only IsEmpty and Changed, unlike the grid's ISheetDataModel,
    /// which also has members such as RowCount, ColumnCount, GetValue and SetValue.
    /// </summary>
    public interface ISheetDataModel
    {
        bool IsEmpty();
        event SheetDataModelEventHandler Changed;
    }

    public class DefaultSheetDataModel : ISheetDataModel, ICalcSource
    {
        internal sealed class Item
        {
            internal object Value;
            internal string Formula;
            internal string Note;
            internal object Tag;

            internal bool IsEmpty => Value == null && Formula == null && string.IsNullOrEmpty(Note) && Tag == null;

            internal Item Copy()
            {
                return (Item)MemberwiseClone();
            }
        }

        internal Dictionary<(int, int), Item> items = new Dictionary<(int, int), Item>();
        private int rowCount;
        private int columnCount;

        /// <summary>
        /// The sheet showing this model; set when the model is given to a sheet.
        /// </summary>
        internal SheetView Sheet;

        public DefaultSheetDataModel() : this(0, 0)
        {
        }

        public DefaultSheetDataModel(int rowCount, int columnCount)
        {
            this.rowCount = rowCount;
            this.columnCount = columnCount;
        }

        public event SheetDataModelEventHandler Changed;

        /// <summary>
        /// When on, every change of a value or formula recalculates the formulas of the workbook; switching it on
        /// recalculates them at once.
        /// </summary>
        public bool AutoCalculation
        {
            get => autoCalculation;
            set
            {
                autoCalculation = value;
                if (value)
                {
                    Recalculate(Workbook);
                }
            }
        }

        private bool autoCalculation;

        /// <summary>
        /// The data models of the workbook showing this one (only this one outside a workbook).
        /// </summary>
        internal IEnumerable<DefaultSheetDataModel> Workbook => Sheet?.FpSpread != null
            ? Sheet.FpSpread.Sheets.Cast<SheetView>().Select(s => s.Data) : new[] { this };

        /// <summary>
        /// Setting it adds rows at the end or removes the last ones.
        /// </summary>
        public int RowCount
        {
            get => rowCount;
            set => Shift(true, Math.Min(value, rowCount), value - rowCount);
        }

        public int ColumnCount
        {
            get => columnCount;
            set => Shift(false, Math.Min(value, columnCount), value - columnCount);
        }

        internal Item Get(int row, int column, bool create = false)
        {
            if (!items.TryGetValue((row, column), out Item item) && create)
            {
                items[(row, column)] = item = new Item();
            }
            return item;
        }

        public object GetValue(int row, int column)
        {
            return Get(row, column)?.Value;
        }

        public void SetValue(int row, int column, object value)
        {
            Item item = Get(row, column, true);
            if (!Equals(item.Value, value))
            {
                item.Value = value;
                Updated(row, column, 1, 1);
            }
        }

        public string GetFormula(int row, int column)
        {
            return Get(row, column)?.Formula ?? "";
        }

        /// <summary>
        /// Keeps the formula without its leading "="; an empty one clears it. Throws ParseException for text that
        /// is no formula, leaving the cell as it was.
        /// </summary>
        public void SetFormula(int row, int column, string formula)
        {
            formula = string.IsNullOrWhiteSpace(formula) ? null : formula.Trim();
            if (formula != null)
            {
                FormulaParser.Parse(formula);
                formula = formula.TrimStart('=');
            }
            Item item = Get(row, column, true);
            if (item.Formula != formula)
            {
                item.Formula = formula;
                Updated(row, column, 1, 1);
            }
        }

        public string GetNote(int row, int column)
        {
            return Get(row, column)?.Note ?? "";
        }

        public void SetNote(int row, int column, string note)
        {
            Get(row, column, true).Note = note;
        }

        public object GetTag(int row, int column)
        {
            return Get(row, column)?.Tag;
        }

        public void SetTag(int row, int column, object tag)
        {
            Get(row, column, true).Tag = tag;
        }

        /// <summary>
        /// Clears the values and formulas of the range.
        /// </summary>
        public void ClearData(int row, int column, int rowCount, int columnCount)
        {
            Clear(row, column, rowCount, columnCount, i => i.Value = i.Formula = null);
        }

        public void ClearFormulas(int row, int column, int rowCount, int columnCount)
        {
            Clear(row, column, rowCount, columnCount, i => i.Formula = null);
        }

        internal void Clear(int row, int column, int rowCount, int columnCount, Action<Item> clear)
        {
            CellRange range = new CellRange(row, column, rowCount, columnCount);
            foreach (var pair in items.Where(p => range.Contains(p.Key.Item1, p.Key.Item2)).ToList())
            {
                clear(pair.Value);
                if (pair.Value.IsEmpty)
                {
                    items.Remove(pair.Key);
                }
            }
            Updated(row, column, rowCount, columnCount);
        }

        public bool IsEmpty()
        {
            return items.Values.All(i => i.IsEmpty);
        }

        /// <summary>
        /// The last row (byRows) or column holding a value or formula; -1 when there is none.
        /// </summary>
        internal int Last(bool byRows)
        {
            return items.Where(p => p.Value.Value != null || p.Value.Formula != null)
                .Select(p => byRows ? p.Key.Item1 : p.Key.Item2).DefaultIfEmpty(-1).Max();
        }

        /// <summary>
        /// Inserts (count above 0) or removes (count below 0) rows or columns at index, moving the cells after it.
        /// </summary>
        internal void Shift(bool rows, int index, int count)
        {
            if (count == 0)
            {
                return;
            }
            items = ShiftKeys(items, rows, index, count);
            if (rows)
            {
                rowCount += count;
            }
            else
            {
                columnCount += count;
            }
            Raise(rows ? (count > 0 ? SheetDataModelEventType.RowsAdded : SheetDataModelEventType.RowsRemoved)
                : (count > 0 ? SheetDataModelEventType.ColumnsAdded : SheetDataModelEventType.ColumnsRemoved),
                rows ? index : -1, rows ? -1 : index, rows ? Math.Abs(count) : -1, rows ? -1 : Math.Abs(count));
        }

        /// <summary>
        /// Where an index goes when count rows are inserted (count above 0) or removed at at; null when removed.
        /// </summary>
        internal static int? ShiftIndex(int index, int at, int count)
        {
            if (index < at)
            {
                return index;
            }
            return count < 0 && index < at - count ? (int?)null : index + count;
        }

        internal static Dictionary<(int, int), T> ShiftKeys<T>(Dictionary<(int, int), T> cells, bool rows, int at, int count)
        {
            var result = new Dictionary<(int, int), T>();
            foreach (var pair in cells)
            {
                int? moved = ShiftIndex(rows ? pair.Key.Item1 : pair.Key.Item2, at, count);
                if (moved != null)
                {
                    result[rows ? (moved.Value, pair.Key.Item2) : (pair.Key.Item1, moved.Value)] = pair.Value;
                }
            }
            return result;
        }

        internal void Updated(int row, int column, int rowCount, int columnCount)
        {
            if (AutoCalculation)
            {
                Recalculate(Workbook);
            }
            Raise(SheetDataModelEventType.CellsUpdated, row, column, rowCount, columnCount);
        }

        private void Raise(SheetDataModelEventType type, int row, int column, int rowCount, int columnCount)
        {
            Changed?.Invoke(this, new SheetDataModelEventArgs(type, row, column, rowCount, columnCount));
        }

        public Expression GetExpression(int row, int column)
        {
            string formula = GetFormula(row, column);
            return formula == "" ? null : FormulaParser.Parse(formula);
        }

        public object EvaluateExpression(int row, int column, Expression expression)
        {
            return Evaluator.Evaluate(expression, this);
        }

        private object Evaluate(int row, int column)
        {
            try
            {
                return EvaluateExpression(row, column, GetExpression(row, column));
            }
            catch (ParseException)
            {
                return CalcError.Name;
            }
        }

        /// <summary>
        /// Evaluates every formula of the models, pass after pass until no result changes, so a formula reading
        /// another formula's cell gets its new result.
        /// </summary>
        internal static void Recalculate(IEnumerable<DefaultSheetDataModel> models)
        {
            var cells = models.SelectMany(m => m.items.Where(p => p.Value.Formula != null).Select(p => (m, p.Key, p.Value))).ToList();
            bool changed = true;
            for (int pass = 0; changed && pass <= cells.Count; pass++)
            {
                changed = false;
                foreach (var (model, key, item) in cells)
                {
                    object value = model.Evaluate(key.Item1, key.Item2);
                    if (!Equals(value, item.Value))
                    {
                        item.Value = value;
                        changed = true;
                    }
                }
            }
        }

        ICalcSource ICalcSource.GetSheet(string sheetName)
        {
            return Sheet?.FpSpread?.Sheets.Cast<SheetView>().FirstOrDefault(s => string.Equals(s.SheetName, sheetName, StringComparison.OrdinalIgnoreCase))?.Data;
        }

        FunctionInfo ICalcSource.FindFunction(string name)
        {
            return Sheet?.customFunctions.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        bool ICalcSource.IsSubtotal(int row, int column)
        {
            return GetFormula(row, column).IndexOf("SUBTOTAL(", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public void Serialize(XmlTextWriter writer, bool flag) => SpreadXml.WriteData(writer, this);

        public bool Deserialize(XmlNodeReader reader) => SpreadXml.ReadData(this, reader);
    }
}
