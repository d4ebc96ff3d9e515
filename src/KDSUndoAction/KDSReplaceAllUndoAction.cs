using System;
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
        private int foundRowIndex;
        private int foundColumnIndex;
        private KDSReplaceType replaceType;
        private int replaceCount;

        private int iActiveSheetIndex;

        public int ReplaceCount
        {
            get { return replaceCount; }
        }

        /// <summary>
        /// The find options and range are stored so the same replace can be rerun on redo and
        /// reversed on undo.
        /// </summary>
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

        public override bool PerformUndoAction(object sender)
        {
            if (SaveUndoState())
            {
                replaceCount = currWorkBook.ReplaceAll(replaceBySheet, findText, replaceText, caseSensitive, exactMatch, alternateSearch, useWildcards,
                    includeCellText, includeNotes, includeTags, includeFormula, startRowIndex, startColumnIndex, endRowIndex, endColumnIndex,
                    foundRowIndex, foundColumnIndex, replaceType);
                // The sheet saved just before the replace is made active again, since ReplaceAll
                // may move between sheets.
                currWorkBook.ActiveSheet = currWorkBook.Sheets[iActiveSheetIndex];

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the active sheet index is recorded; no cell contents are saved, so undo depends on
        /// reversing the text swap.
        /// </summary>
        protected override bool SaveUndoState()
        {
            iActiveSheetIndex = currWorkBook.ActiveSheet.SheetIndex;
            return true;
        }

        public override bool Undo(object sender)
        {
            // Undo runs ReplaceAll with find and replace text swapped, so any cell that already
            // held the replace text before the action is turned into the find text too.
            currWorkBook.ReplaceAll(replaceBySheet, replaceText, findText, caseSensitive, exactMatch, alternateSearch, useWildcards, includeCellText,
                    includeNotes, includeTags, includeFormula, startRowIndex, startColumnIndex, endRowIndex, endColumnIndex, foundRowIndex, foundColumnIndex,
                    replaceType);
            currWorkBook.ActiveSheet = currWorkBook.Sheets[iActiveSheetIndex];
            return true;
        }

        public override string ToString()
        {
            return "Replace All Undo Action";
        }
    }
}
