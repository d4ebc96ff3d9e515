// Stand-in for the FarPoint grid's sheet collection: the sheets of a workbook in tab order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace FarPoint.Win.Spread
{
    public class SheetViewCollection : IEnumerable
    {
        private readonly FpSpread spread;
        private readonly List<SheetView> sheets = new List<SheetView>();

        internal SheetViewCollection(FpSpread spread)
        {
            this.spread = spread;
        }

        /// <summary>
        /// Raised before a sheet is added or removed, then after.
        /// </summary>
        public event CollectionChangeEventHandler Changing;
        public event CollectionChangeEventHandler Changed;

        public SheetView this[int index] => sheets[index];

        public SheetView this[string name] => Find(name);

        /// <summary>
        /// Setting it adds blank sheets at the end or removes the last ones.
        /// </summary>
        public int Count
        {
            get => sheets.Count;
            set
            {
                while (sheets.Count < value)
                {
                    Add(new SheetView());
                }
                while (sheets.Count > value)
                {
                    Remove(sheets[sheets.Count - 1]);
                }
            }
        }

        public void AddRange(SheetView[] sheets)
        {
            foreach (SheetView sheet in sheets)
            {
                Add(sheet);
            }
        }

        /// <summary>
        /// Adds the sheet at the end; a sheet without a name or named like another gets the first free name "SheetN".
        /// The first sheet added becomes the active one.
        /// </summary>
        public int Add(SheetView sheet)
        {
            Changing?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, sheet));
            if (string.IsNullOrEmpty(sheet.SheetName) || Find(sheet.SheetName) != null)
            {
                int n = 1;
                while (Find("Sheet" + n) != null)
                {
                    n++;
                }
                sheet.SheetName = "Sheet" + n;
            }
            sheets.Add(sheet);
            sheet.spread = spread;
            if (spread.ActiveSheetIndex < 0)
            {
                spread.ActiveSheetIndex = 0;
            }
            Changed?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, sheet));
            return sheets.Count - 1;
        }

        public void Remove(SheetView sheet)
        {
            int index = sheets.IndexOf(sheet);
            if (index < 0)
            {
                return;
            }
            Changing?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, sheet));
            sheets.RemoveAt(index);
            sheet.spread = null;
            spread.SheetRemoved(index);
            Changed?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, sheet));
        }

        public void Clear()
        {
            while (sheets.Count > 0)
            {
                Remove(sheets[sheets.Count - 1]);
            }
        }

        /// <summary>
        /// Moves the sheet at fromIndex to toIndex; the active sheet stays active.
        /// </summary>
        public void Move(int fromIndex, int toIndex)
        {
            SheetView active = spread.ActiveSheet, sheet = sheets[fromIndex];
            sheets.RemoveAt(fromIndex);
            sheets.Insert(Math.Min(toIndex, sheets.Count), sheet);
            spread.activeSheetIndex = sheets.IndexOf(active);
        }

        public SheetView Find(string name) => sheets.FirstOrDefault(s => string.Equals(s.SheetName, name, StringComparison.OrdinalIgnoreCase));

        public int IndexOf(SheetView sheetView) => sheets.IndexOf(sheetView);

        public IEnumerator GetEnumerator() => sheets.GetEnumerator();
    }
}
