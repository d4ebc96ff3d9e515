/*
 * Keeps a name-keyed map of KDSWorkSheet wrappers in step with the Spread SheetViewCollection that
 * holds the grid sheets. Map keys are upper-cased with ToUpperInvariant, so every name lookup is
 * case-insensitive, and two names that differ only in case collide. Add, Remove and RenameSheet
 * change both the grid collection and the map, while Move reorders only the grid collection,
 * because positions are not part of the keys. Enumeration sorts the wrappers by FIndex, so sheets
 * come out in position order rather than map order.
 */
using FarPoint.Win;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDSWorkSheets : IEnumerable
    {
        private KDSWorkBook mWorkBook;
        private SheetViewCollection mKDSSheets;
        /// <summary>
        /// The key is always the upper-cased sheet name, so each lookup must upper-case its
        /// argument first.
        /// </summary>
        private Dictionary<string, KDSWorkSheet> mSheets = new Dictionary<string, KDSWorkSheet>();

        public int Count
        {
            get
            {
                return mSheets.Count;
            }
        }

        /// <summary>
        /// Returns null for an unknown name. A null name throws, because ToUpperInvariant is called
        /// on it.
        /// </summary>
        public KDSWorkSheet this[string sSheetName]
        {
            get
            {
                if (mSheets.ContainsKey(sSheetName.ToUpperInvariant()))
                    return mSheets[sSheetName.ToUpperInvariant()];
                return null;
            }
        }

        /// <summary>
        /// Takes the position from the grid collection and then looks up that sheet's name in the
        /// map. An out-of-range index throws. A grid sheet renamed without rekeying the map throws
        /// KeyNotFoundException.
        /// </summary>
        public KDSWorkSheet this[int index]
        {
            get
            {
                return mSheets[mKDSSheets[index].SheetName.ToUpperInvariant()];
            }
        }

        /// <summary>
        /// Scans every wrapper without stopping early, so if two sheets share an id, the last one
        /// met wins. Returns null when none matches.
        /// </summary>
        public KDSWorkSheet this[Guid sheetId]
        {
            get
            {
                KDSWorkSheet result = null;
                foreach (KDSWorkSheet sheet in mSheets.Values)
                {
                    if (sheet.FSheetID == sheetId)
                    {
                        result = sheet;
                    }
                }
                return result;
            }
        }

        public KDSWorkBook Parent
        {
            get
            {
                return mWorkBook;
            }
        }

        public int VisibleCount
        {
            get
            {
                int result = 0;
                foreach (KDSWorkSheet sheet in mSheets.Values)
                {
                    if (sheet.Visible)
                        result++;
                }
                return result;
            }
        }

        /// <summary>
        /// 获取公式里面是否存在ref
        /// </summary>
        public string ExistREF
        {
            // Returns the name of the first sheet found with a cell formula containing REF( or
            // REF_F(, matched case-insensitively because the formula is upper-cased first. Sheets
            // are visited in map order, not position order. Each sheet is scanned only over its
            // NonEmptyRowCount by NonEmptyColumnCount range from cell 0,0. Returns an empty string
            // when nothing matches.
            get
            {
                string formula;
                int rowCount;
                int columnCount;
                foreach (KDSWorkSheet sheet in mSheets.Values)
                {
                    rowCount = sheet.KDSSheet.NonEmptyRowCount;
                    columnCount = sheet.KDSSheet.NonEmptyColumnCount;
                    for (int i = 0; i < rowCount; i++)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            formula = sheet.KDSSheet.Cells[i, j].Formula.ToUpperInvariant();
                            if (formula.IndexOf("REF(") > -1 || formula.IndexOf("REF_F(") > -1)
                            {
                                return sheet.Name;
                            }
                        }
                    }
                }
                return string.Empty;
            }

        }

        public void RenameSheet(string name, string newname)
        {
            // Does nothing if the old name is unknown or the new name is already taken. For
            // example, renaming "Sheet1" to "SHEET1" is ignored, because both names map to the key
            // SHEET1.
            if (mSheets.ContainsKey(name.ToUpperInvariant()) && !mSheets.ContainsKey(newname.ToUpperInvariant()))
            {
                KDSWorkSheet sheet = mSheets[name.ToUpperInvariant()];
                SheetView sheetView = mSheets[name.ToUpperInvariant()].KDSSheet;
                mSheets.Remove(name.ToUpperInvariant());
                mSheets.Add(newname.ToUpperInvariant(), sheet);
                // The map is rekeyed before the grid name changes, so RekeySheet, which leaves an
                // already-keyed name alone, finds this rename finished.
                sheetView.SheetName = newname;
            }
        }

        /// <summary>
        /// Keys the sheet's wrapper by the grid's current name, after a rename the map did not make
        /// (the sheet tab, KDSWorkSheet.Name, undo).
        /// </summary>
        internal void RekeySheet(SheetView sheet)
        {
            // A name already keyed is left alone: RenameSheet keyed it, or another sheet holds it
            // and keeps its entry.
            string key = sheet.SheetName.ToUpperInvariant();
            // When no wrapper owns this grid sheet, FirstOrDefault yields a default pair whose
            // Value is null, and nothing changes.
            KeyValuePair<string, KDSWorkSheet> pair = mSheets.FirstOrDefault(p => p.Value.KDSSheet == sheet);
            if (pair.Value != null && !mSheets.ContainsKey(key))
            {
                mSheets.Remove(pair.Key);
                mSheets.Add(key, pair.Value);
            }
        }

        /// <summary>
        /// Renames the first wrapper whose SheetIndex equals the index, using RenameSheet's rules.
        /// No match does nothing.
        /// </summary>
        public void RenameSheetByIndex(int index, string newname)
        {
            foreach (KDSWorkSheet sheet in mSheets.Values)
            {
                if (sheet.SheetIndex == index)
                {
                    RenameSheet(sheet.Name, newname);
                    break;
                }
            }
        }

        /// <summary>
        /// Adds only when the upper-cased key is free; an existing entry is kept. The grid
        /// collection is not touched.
        /// </summary>
        public void putSheet(string key, KDSWorkSheet Value)
        {
            if (!mSheets.ContainsKey(key.ToUpperInvariant()))
            {
                mSheets.Add(key.ToUpperInvariant(), Value);
            }
        }

        /// <summary>
        /// Wraps each grid sheet already present, in collection order. Two sheets whose names
        /// differ only in case would make Dictionary.Add throw.
        /// </summary>
        internal KDSWorkSheets(KDSWorkBook kds, SheetViewCollection sheets)
        {
            mWorkBook = kds;
            mKDSSheets = sheets;
            for (int i = 1; i <= mKDSSheets.Count; i++)
            {
                mSheets.Add(mKDSSheets[i - 1].SheetName.ToUpperInvariant(), new KDSWorkSheet(mWorkBook, mKDSSheets[i - 1]));
            }
        }

        /// <summary>
        /// Appends one new 50 by 50 sheet at the end, with the grid's default name.
        /// </summary>
        public void Add()
        {
            Add(null, null, null, 1, null, "");
        }

        public void Add(KDSWorkSheet before, int count)
        {
            Add(before, null, null, count, null, "");
        }

        /// <summary>
        /// Returns without any change when both anchors are given or when count is zero or
        /// negative.
        /// </summary>
        public void Add(KDSWorkSheet before, KDSWorkSheet insertSheet, KDSWorkSheet after, int count = 1, object type = null, string sheetName = "")
        {
            if (before != null && after != null)
            {
                return;
            }
            if (count <= 0)
            {
                return;
            }
            if (insertSheet == null)
            {
                if (string.IsNullOrWhiteSpace(sheetName))
                {
                    // With no name given, the SheetView gets its default name, and that name
                    // becomes the map key below.
                    insertSheet = new KDSWorkSheet(mWorkBook, new SheetView());
                }
                else
                {
                    insertSheet = new KDSWorkSheet(mWorkBook, new SheetView(sheetName));
                }
                // 表的默认行列总数定义为50行/口
                insertSheet.RowCount = 50;
                insertSheet.ColumnCount = 50;
            }
            // With neither anchor, the new sheet goes at the end.
            if (before != null)
            {
                // Add appends the sheet at the end. Moving it to before's FIndex puts it in
                // before's place and pushes before one position right.
                int index = mKDSSheets.Add(insertSheet.KDSSheet);
                mKDSSheets.Move(index, before.FIndex);
            }
            else if (after != null)
            {
                int index = mKDSSheets.Add(insertSheet.KDSSheet);
                // The new sheet lands directly after the anchor, at the anchor's SheetIndex plus
                // one.
                mKDSSheets.Move(index, after.SheetIndex + 1);
            }
            else
            {
                mKDSSheets.Add(insertSheet.KDSSheet);
            }
            if (!mSheets.ContainsKey(insertSheet.Name.ToUpperInvariant()))
            {
                mSheets.Add(insertSheet.KDSSheet.SheetName.ToUpperInvariant(), insertSheet);
            }
            else
            {
                // If the name is already keyed, this entry replaces the old wrapper in the map,
                // while the old wrapper's grid sheet stays in the collection.
                mSheets[insertSheet.Name.ToUpperInvariant()] = insertSheet;
            }
            // Copies the sheet's named styles into the control's workbook-wide collection,
            // skipping styles it already contains.
            if (insertSheet.KDSSheet.NamedStyles != null)
            {
                foreach (NamedStyle item in insertSheet.KDSSheet.NamedStyles)
                {
                    if (!mWorkBook.KDSCtrl.NamedStyles.Contains(item))
                    {
                        mWorkBook.KDSCtrl.NamedStyles.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// An unknown name does nothing. The sheet leaves the grid collection first and the map
        /// second.
        /// </summary>
        public void Remove(string name)
        {
            KDSWorkSheet sheet = this[name.ToUpperInvariant()];
            if (sheet != null)
            {
                SheetView sheetView = new SheetView();
                sheetView = mSheets[name.ToUpperInvariant()].KDSSheet;
                mKDSSheets.Remove(sheetView);
                mSheets.Remove(name.ToUpperInvariant());
            }
        }

        /// <summary>
        /// The lookup uses the int indexer, which throws for an out-of-range index instead of
        /// returning null.
        /// </summary>
        public void Remove(int sheetIndex)
        {
            KDSWorkSheet sheet = this[sheetIndex];
            if (sheet != null)
            {
                SheetView sheetView = new SheetView();
                sheetView = mSheets[sheet.Name.ToUpperInvariant()].KDSSheet;
                mKDSSheets.Remove(sheetView);
                mSheets.Remove(sheet.Name.ToUpperInvariant());
            }
        }

        /// <summary>
        /// Moves fromSheet into beforeSheet's position. Only the grid order changes; the map needs
        /// no update because its keys are names.
        /// </summary>
        public void Move(string fromSheet, string beforeSheet)
        {
            int fromIndex = mKDSSheets.IndexOf(mKDSSheets.Find(fromSheet));
            int toIndex = mKDSSheets.IndexOf(mKDSSheets.Find(beforeSheet));
            mKDSSheets.Move(fromIndex, toIndex);
        }

        public int IndexOf(KDSWorkSheet sheet)
        {
            return mKDSSheets.IndexOf(sheet.KDSSheet);
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates a sorted copy of the map, so changes to the map during the loop do not
            // affect the loop.
            List<KeyValuePair<string, KDSWorkSheet>> lstSheets = mSheets.ToList();
            lstSheets.Sort(CompareByIndex);

            foreach (var sheet in lstSheets)
            {
                yield return sheet.Value;
            }
        }

        private int CompareByIndex(KeyValuePair<string, KDSWorkSheet> sheet1, KeyValuePair<string, KDSWorkSheet> sheet2)
        {
            // Negative, zero or positive result sorts the sheets in ascending FIndex.
            return sheet1.Value.FIndex - sheet2.Value.FIndex;
        }
    }
}
