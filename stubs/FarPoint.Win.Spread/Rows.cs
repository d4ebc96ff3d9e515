// Stand-in for the FarPoint grid's rows and columns: size, visibility, label, tag and style of a row or column (or a run of them).
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// The rows or the columns of a sheet (or of its row header): the settings of the ones that differ from the default.
    /// </summary>
    internal sealed class Axis
    {
        internal sealed class Info
        {
            internal float? Size;
            internal bool Visible = true;
            internal string Label;
            internal object Tag;
            internal bool Resizable = true;
            internal StyleInfo Style = new StyleInfo();
        }

        internal Dictionary<int, Info> infos = new Dictionary<int, Info>();
        internal readonly float DefaultSize;
        internal readonly bool IsRows;

        internal Axis(bool isRows, float defaultSize)
        {
            IsRows = isRows;
            DefaultSize = defaultSize;
        }

        internal Info Get(int index, bool create = false)
        {
            if (!infos.TryGetValue(index, out Info info) && create)
            {
                infos[index] = info = new Info();
            }
            return info;
        }

        internal float Size(int index) => Get(index)?.Size ?? DefaultSize;

        internal bool Visible(int index) => Get(index)?.Visible ?? true;

        internal void Shift(int at, int count)
        {
            var moved = new Dictionary<int, Info>();
            foreach (var pair in infos)
            {
                int? index = DefaultSheetDataModel.ShiftIndex(pair.Key, at, count);
                if (index != null)
                {
                    moved[index.Value] = pair.Value;
                }
            }
            infos = moved;
        }
    }

    /// <summary>
    /// A row or column, or the run from Index to Index2; setters apply to each of them.
    /// </summary>
    public abstract class Band
    {
        internal readonly SheetView sheet;
        internal readonly Axis axis;

        internal Band(SheetView sheet, Axis axis, int index, int index2)
        {
            this.sheet = sheet;
            this.axis = axis;
            Index = index;
            Index2 = index2;
        }

        public int Index { get; }
        public int Index2 { get; }

        private void Each(System.Action<Axis.Info> set)
        {
            for (int i = Index; i <= Index2; i++)
            {
                set(axis.Get(i, true));
            }
        }

        protected float Size
        {
            get => axis.Size(Index);
            set => Each(i => i.Size = value);
        }

        public bool Visible
        {
            get => axis.Visible(Index);
            set => Each(i => i.Visible = value);
        }

        public bool Resizable
        {
            get => axis.Get(Index)?.Resizable ?? true;
            set => Each(i => i.Resizable = value);
        }

        /// <summary>
        /// The header text: row numbers from StartingRowNumber, column letters, unless set.
        /// </summary>
        public string Label
        {
            get => axis.Get(Index)?.Label ?? (axis.IsRows ? (Index + sheet.StartingRowNumber).ToString() : Cells.ColumnName(Index + sheet.StartingColumnNumber - 1));
            set => Each(i => i.Label = value);
        }

        public object Tag
        {
            get => axis.Get(Index)?.Tag;
            set => Each(i => i.Tag = value);
        }

        public bool Locked
        {
            get => axis.Get(Index)?.Style.Locked ?? false;
            set => Each(i => i.Style.Locked = value);
        }

        public Color BackColor
        {
            get => axis.Get(Index)?.Style.BackColor ?? Color.Empty;
            set => Each(i => i.Style.BackColor = value);
        }

        public void ResetLocked()
        {
            Each(i => i.Style.locked = null);
        }

        public void Add()
        {
            sheet.Shift(axis.IsRows, Index, Index2 - Index + 1);
        }

        public void Remove()
        {
            sheet.Shift(axis.IsRows, Index, Index - Index2 - 1);
        }

        /// <summary>
        /// The size that shows the longest text of the band's cells in their fonts; the default size when all are empty.
        /// </summary>
        protected float Preferred(bool height)
        {
            float size = 0;
            foreach (var key in sheet.Data.items.Keys.Where(k => (axis.IsRows ? k.Item1 : k.Item2) >= Index && (axis.IsRows ? k.Item1 : k.Item2) <= Index2))
            {
                string text = sheet.GetText(key.Item1, key.Item2);
                if (text != "")
                {
                    Size measured = TextRenderer.MeasureText(text, sheet.Cells[key.Item1, key.Item2].Font ?? Control.DefaultFont);
                    size = System.Math.Max(size, height ? measured.Height + 4 : measured.Width + 6);
                }
            }
            return size > 0 ? size : axis.DefaultSize;
        }
    }

    public class Row : Band
    {
        internal Row(SheetView sheet, Axis axis, int index, int index2) : base(sheet, axis, index, index2)
        {
        }

        public float Height
        {
            get => Size;
            set => Size = value;
        }

        public float GetPreferredHeight() => Preferred(true);
    }

    public class Column : Band
    {
        internal Column(SheetView sheet, Axis axis, int index, int index2) : base(sheet, axis, index, index2)
        {
        }

        public float Width
        {
            get => Size;
            set => Size = value;
        }

        public float GetPreferredWidth() => Preferred(false);
    }

    public class Rows : IEnumerable
    {
        private readonly SheetView sheet;

        internal Rows(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public int Count => sheet.RowCount;

        public Row this[int index] => Get(index);

        public Row this[int row, int row2] => new Row(sheet, sheet.rowAxis, row, row2);

        public Row Get(int row) => this[row, row];

        public void Add(int index, int count) => sheet.AddRows(index, count);

        public void Remove(int index, int count) => sheet.RemoveRows(index, count);

        public IEnumerator GetEnumerator() => Enumerable.Range(0, Count).Select(Get).GetEnumerator();
    }

    public class Columns : IEnumerable
    {
        private readonly SheetView sheet;
        private readonly Axis axis;
        private readonly System.Func<int> count;

        internal Columns(SheetView sheet, Axis axis, System.Func<int> count)
        {
            this.sheet = sheet;
            this.axis = axis;
            this.count = count;
        }

        public int Count => count();

        public Column this[int index] => Get(index);

        public Column this[int column, int column2] => new Column(sheet, axis, column, column2);

        public Column Get(int column) => this[column, column];

        public void Add(int index, int count) => sheet.AddColumns(index, count);

        public void Remove(int index, int count) => sheet.RemoveColumns(index, count);

        public IEnumerator GetEnumerator() => Enumerable.Range(0, Count).Select(Get).GetEnumerator();
    }

    /// <summary>
    /// The row header: its one column of row numbers.
    /// </summary>
    public class RowHeader
    {
        internal RowHeader(SheetView sheet)
        {
            // The row header has exactly one column in this stub, whose count cannot be changed,
            // unlike the grid's row header, whose ColumnCount can be set to show several header
            // columns.
            Columns = new Columns(sheet, sheet.headerAxis, () => 1);
        }

        public Columns Columns { get; }
    }
}
