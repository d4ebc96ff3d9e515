/*
 * Provides undo and redo for a replace-all across one sheet or the whole workbook. Redo first
 * snapshots the replaced field of every cell in scope through SaveUndoState, then runs the
 * workbook's ReplaceAll with the stored options. It then restores the active sheet and reads the
 * cells again, keeping only the entries whose value changed. Undo runs a single-cell reverse
 * replace on each kept cell, making that cell's sheet active first. ReplaceCount reports the
 * number returned by the most recent redo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;
using Kingdee.BOS.KDSReportCommon.Enums;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// 替换全部的UndoAction
    /// </summary>
    public class KDSReplaceAllUndoAction : UndoAction
    {
        private KDSWorkBook currWorkBook;

        /// <summary>
        /// When true, ReadCells covers only the sheet at iActiveSheetIndex; otherwise it covers
        /// every sheet in the workbook.
        /// </summary>
        private bool replaceBySheet;
        private string findText;
        private string replaceText;
        private bool caseSensitive;
        private bool exactMatch;
        private bool alternateSearch;
        private bool useWildcards;
        private bool includeCellText;
        private bool includeNotes;
        private bool includeTags;
        private bool includeFormula;
        private int startRowIndex;
        private int startColumnIndex;
        private int endRowIndex;
        private int endColumnIndex;
        /// <summary>
        /// Passed unchanged to ReplaceAll on each redo; this class does not use them itself.
        /// </summary>
        private int foundRowIndex;
        private int foundColumnIndex;
        /// <summary>
        /// Chooses which cell field is snapshotted and replaced: Text, Formula or Note; any other
        /// value uses the cell's Tag.
        /// </summary>
        private KDSReplaceType replaceType;
        private int replaceCount;

        /// <summary>
        /// Set by SaveUndoState before ReadCells runs, because ReadCells uses it to limit a
        /// by-sheet replace to that sheet.
        /// </summary>
        private int iActiveSheetIndex;

        /// <summary>
        /// The replaced field of the cells the replace changed, by (sheet, row, column).
        /// </summary>
        private Dictionary<Tuple<int, int, int>, string> changedCells;

        public int ReplaceCount
        {
            get { return replaceCount; }
        }

        public KDSReplaceAllUndoAction(KDSWorkBook currBook, bool replaceBySheet, string findText, string replaceText, bool caseSensitive,
            bool exactMatch, bool alternateSearch, bool useWildcards, bool includeCellText, bool includeNotes, bool includeTags,
            bool includeFormula, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, int foundRowIndex,
            int foundColumnIndex, KDSReplaceType replaceType)
        {
            this.currWorkBook = currBook;
            this.replaceBySheet = replaceBySheet;
            this.findText = findText;
            this.replaceText = replaceText;
            this.caseSensitive = caseSensitive;
            this.exactMatch = exactMatch;
            this.alternateSearch = alternateSearch;
            this.useWildcards = useWildcards;
            this.includeCellText = includeCellText;
            this.includeNotes = includeNotes;
            this.includeTags = includeTags;
            this.includeFormula = includeFormula;
            this.startRowIndex = startRowIndex;
            this.startColumnIndex = startColumnIndex;
            this.endRowIndex = endRowIndex;
            this.endColumnIndex = endColumnIndex;
            this.foundRowIndex = foundRowIndex;
            this.foundColumnIndex = foundColumnIndex;
            this.replaceType = replaceType;
        }

        /// <summary>
        /// Each redo takes a fresh snapshot, so changedCells always describes the latest run of
        /// ReplaceAll.
        /// </summary>
        public override bool PerformUndoAction(object sender)
        {
            if (SaveUndoState())
            {
                replaceCount = currWorkBook.ReplaceAll(replaceBySheet, findText, replaceText, caseSensitive, exactMatch, alternateSearch, useWildcards,
                    includeCellText, includeNotes, includeTags, includeFormula, startRowIndex, startColumnIndex, endRowIndex, endColumnIndex,
                    foundRowIndex, foundColumnIndex, replaceType);
                // Whatever sheet ReplaceAll leaves active, the sheet that was active before the
                // replace is made active again.
                currWorkBook.ActiveSheet = currWorkBook.Sheets[iActiveSheetIndex];
                Dictionary<Tuple<int, int, int>, string> newCells = ReadCells();
                // Keeps only the cells whose field differs after the replace, with their old
                // values. For example, a Text cell "cab" that becomes "cxb" when "a" is replaced
                // by "x" is kept, while an untouched "cbb" is dropped.
                changedCells = changedCells.Where(p => newCells[p.Key] != p.Value).ToDictionary(p => p.Key, p => p.Value);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Records the active sheet index and the replaced field of every cell the replace may
        /// reach; PerformUndoAction keeps those it changed.
        /// </summary>
        protected override bool SaveUndoState()
        {
            // Must run before ReadCells, because a by-sheet read selects its sheet by this index.
            iActiveSheetIndex = currWorkBook.ActiveSheet.SheetIndex;
            changedCells = ReadCells();
            return true;
        }

        /// <summary>
        /// The replaced field (text, formula, note or item formula) of every cell of the sheets
        /// the replace covers, by (sheet, row, column).
        /// </summary>
        private Dictionary<Tuple<int, int, int>, string> ReadCells()
        {
            // Scans every row and column up to the sheet's RowCount and ColumnCount, so the work
            // grows with the size of each sheet covered.
            Dictionary<Tuple<int, int, int>, string> cells = new Dictionary<Tuple<int, int, int>, string>();
            for (int i = 0; i < currWorkBook.Sheets.Count; i++)
            {
                if (replaceBySheet && i != iActiveSheetIndex)
                {
                    continue;
                }
                SheetView sheet = currWorkBook.Sheets[i].KDSSheet;
                for (int row = 0; row < sheet.RowCount; row++)
                {
                    for (int column = 0; column < sheet.ColumnCount; column++)
                    {
                        Cell cell = sheet.Cells[row, column];
                        // For the Tag case, Convert.ToString turns a null tag into an empty
                        // string, so every key has a string value to compare.
                        cells[Tuple.Create(i, row, column)] = replaceType == KDSReplaceType.Text ? cell.Text
                            : replaceType == KDSReplaceType.Formula ? cell.Formula : replaceType == KDSReplaceType.Note ? cell.Note : Convert.ToString(cell.Tag);
                    }
                }
            }
            return cells;
        }

        public override bool Undo(object sender)
        {
            // Undo swaps find and replace text back in the cells the replace changed, and only
            // there, so a cell that already held the replace text stays as it was.
            foreach (Tuple<int, int, int> cell in changedCells.Keys)
            {
                // Each kept cell's sheet is made active before DoReplace is called on it.
                currWorkBook.ActiveSheet = currWorkBook.Sheets[cell.Item1];
                // Arguments are swapped relative to the redo, with the same type and case setting,
                // so replaceText turns back into findText.
                currWorkBook.DoReplace(cell.Item2, cell.Item3, replaceText, findText, replaceType, caseSensitive);
            }
            // Leaves the workbook on the sheet that was active when the replace was first
            // recorded.
            currWorkBook.ActiveSheet = currWorkBook.Sheets[iActiveSheetIndex];
            return true;
        }

        public override string ToString()
        {
            return "Replace All Undo Action";
        }
    }
}
