/*
 * Records a paste-special operation as a list of spreadsheet clipboard-paste undo steps,
 * optionally followed by an item-formula property step, and runs them as one undoable unit. Each
 * constructor fills the actions array for its paste type, and both PerformUndoAction and Undo skip
 * null slots. PerformUndoAction runs every non-null step in order and, when a sheet was given,
 * leaves a single-cell selection at the range's top-left. Undo walks the steps backwards and stops
 * at the first failure. Only the five-argument constructor reads the sheet, its active cell and
 * the range encoded in the item-formula keys.
 */
using System.Collections.Generic;
using System.Linq;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;
using Kingdee.BOS.KDSReportCommon.Enums;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class CellRangePasteSpecialUndoAction : UndoAction
    {
        /// <summary>
        /// Used as the options of the last paste step built by the first constructor.
        /// </summary>
        private const ClipboardPasteOptions ExtendedPasteOption = (ClipboardPasteOptions)7;

        /// <summary>
        /// Active cell read from the workbook by InitSelection and put back whenever the selection
        /// is rebuilt.
        /// </summary>
        private int activeRow;

        private int activeCol;

        /// <summary>
        /// Inclusive bounds of the pasted range, parsed from the first and last item-formula keys.
        /// </summary>
        private int startRow;

        private int endRow;

        private int startColumn;

        private int endColumn;

        private bool isSample;

        /// <summary>
        /// When false, the trailing slot reserved for the item-formula step stays null.
        /// </summary>
        private bool _includeItemFormula;

        /// <summary>
        /// Steps run in array order by PerformUndoAction and in reverse by Undo.
        /// </summary>
        private UndoAction[] actions;

        private KDSEnums.enuPasteType pasteType;

        private KDSWorkSheet activeSheet;

        /// <summary>
        /// Keys have the form row:column; the dictionary is handed as is to the
        /// CellRangePropertyUndoAction.
        /// </summary>
        private Dictionary<string, object> newDctItemFormula;

        /// <summary>
        /// Builds steps with no sheet attached, so PerformUndoAction leaves the selection alone.
        /// With item formulas the steps are All, Formatting and the extra option; without them they
        /// are Formulas, Values, Formatting and the extra option.
        /// </summary>
        public CellRangePasteSpecialUndoAction(bool includeItemFormula)
        {
            if (includeItemFormula)
            {
                actions = new UndoAction[3]
                {
                    new ClipboardPasteUndoAction(ClipboardPasteOptions.All),
                    new ClipboardPasteUndoAction(ClipboardPasteOptions.Formatting),
                    new ClipboardPasteUndoAction(ExtendedPasteOption)
                };
            }
            else
            {
                actions = new UndoAction[4]
                {
                    new ClipboardPasteUndoAction(ClipboardPasteOptions.Formulas),
                    new ClipboardPasteUndoAction(ClipboardPasteOptions.Values),
                    new ClipboardPasteUndoAction(ClipboardPasteOptions.Formatting),
                    new ClipboardPasteUndoAction(ExtendedPasteOption)
                };
            }
        }

        /// <summary>
        /// Also sheet-less; pasteType picks between the three-step and the two-step lists.
        /// </summary>
        public CellRangePasteSpecialUndoAction(KDSEnums.enuPasteType pasteType, bool isSample)
        {
            this.isSample = isSample;
            this.pasteType = pasteType;
            // AllUsingSourceTheme and FormulasValueAndNumberFormats take formulas, values and
            // formatting; the others go to the two-step list.
            if (pasteType == KDSEnums.enuPasteType.AllUsingSourceTheme || pasteType == KDSEnums.enuPasteType.FormulasValueAndNumberFormats)
            {
                InitUndoActionsFormulaValueFormatting();
            }
            else
            {
                InitUndoActionsWithoutItemFormula();
            }
        }

        /// <summary>
        /// The only constructor that touches the sheet: it reads the range from the keys and resets
        /// the sheet's selection before building the steps, so newDctItemFormula must hold at least
        /// one key.
        /// </summary>
        public CellRangePasteSpecialUndoAction(KDSWorkSheet sheet, Dictionary<string, object> newDctItemFormula, KDSEnums.enuPasteType pasteType, bool issample, bool includeItemFormula)
        {
            isSample = issample;
            activeSheet = sheet;
            this.newDctItemFormula = newDctItemFormula;
            this.pasteType = pasteType;
            _includeItemFormula = includeItemFormula;
            InitSelection();
            InitUndoActionsIncludeItemFormula();
        }

        private void InitSelection()
        {
            string[] keyParts = null;
            activeRow = activeSheet.KDSWorkBook.ActiveCell.RowIndex;
            activeCol = activeSheet.KDSWorkBook.ActiveCell.ColumnIndex;
            // The first and last keys in enumeration order are taken as the range corners; keys
            // 3:2 through 5:4 give rows 3 to 5 and columns 2 to 4.
            string firstKey = newDctItemFormula.Keys.First();
            string lastKey = newDctItemFormula.Keys.Last();
            keyParts = firstKey.Split(':');
            startRow = System.Convert.ToInt32(keyParts[0]);
            startColumn = System.Convert.ToInt32(keyParts[1]);
            keyParts = lastKey.Split(':');
            endRow = System.Convert.ToInt32(keyParts[0]);
            endColumn = System.Convert.ToInt32(keyParts[1]);
        }

        /// <summary>
        /// Slot 0 holds the content step and slot 1 the formatting step; for a paste type other
        /// than the two handled here, slot 0 stays null and only formatting is run and undone.
        /// </summary>
        private void InitUndoActionsWithoutItemFormula()
        {
            actions = new UndoAction[2];
            ClipboardPasteUndoAction action = null;
            ClipboardPasteUndoAction formattingAction = new ClipboardPasteUndoAction(ClipboardPasteOptions.Formatting);
            switch (pasteType)
            {
                case KDSEnums.enuPasteType.ValuesAndNumberFormats:
                    action = new ClipboardPasteUndoAction(ClipboardPasteOptions.Values);
                    break;
                case KDSEnums.enuPasteType.FormulasAndNumberFormats:
                    action = new ClipboardPasteUndoAction(ClipboardPasteOptions.Formulas);
                    break;
            }
            actions[0] = action;
            actions[1] = formattingAction;
        }

        private void InitUndoActionsFormulaValueFormatting()
        {
            actions = new UndoAction[3]
            {
                new ClipboardPasteUndoAction(ClipboardPasteOptions.Formulas),
                new ClipboardPasteUndoAction(ClipboardPasteOptions.Values),
                new ClipboardPasteUndoAction(ClipboardPasteOptions.Formatting)
            };
        }

        /// <summary>
        /// Selects the parsed range with the active cell restored, then sizes actions for pasteType
        /// with one extra trailing slot. The range is passed as a start plus a count, so rows 3 to
        /// 5 give a height of 5 - 3 + 1 = 3.
        /// </summary>
        private void InitUndoActionsIncludeItemFormula()
        {
            activeSheet.ClearSelection();
            activeSheet.SetActiveCell(activeRow, activeCol);
            activeSheet.AddSelection(startRow, startColumn, endRow - startRow + 1, endColumn - startColumn + 1);
            switch (pasteType)
            {
                case KDSEnums.enuPasteType.Formats:
                    actions = new UndoAction[2] { new ClipboardPasteUndoAction(ClipboardPasteOptions.Formatting), null };
                    break;
                case KDSEnums.enuPasteType.Formulas:
                    actions = new UndoAction[2] { new ClipboardPasteUndoAction(ClipboardPasteOptions.Formulas), null };
                    break;
                case KDSEnums.enuPasteType.All:
                    actions = new UndoAction[4]
                    {
                        new ClipboardPasteUndoAction(ClipboardPasteOptions.Formulas),
                        new ClipboardPasteUndoAction(ClipboardPasteOptions.Values),
                        new ClipboardPasteUndoAction(ClipboardPasteOptions.Formatting),
                        null
                    };
                    break;
                case KDSEnums.enuPasteType.Values:
                    actions = new UndoAction[2] { new ClipboardPasteUndoAction(ClipboardPasteOptions.Values), null };
                    break;
                case KDSEnums.enuPasteType.ValuesAndNumberFormats:
                    actions = new UndoAction[3]
                    {
                        new ClipboardPasteUndoAction(ClipboardPasteOptions.Values),
                        new ClipboardPasteUndoAction(ClipboardPasteOptions.Formatting),
                        null
                    };
                    break;
                case KDSEnums.enuPasteType.FormulasAndNumberFormats:
                    actions = new UndoAction[3]
                    {
                        new ClipboardPasteUndoAction(ClipboardPasteOptions.Formulas),
                        new ClipboardPasteUndoAction(ClipboardPasteOptions.Formatting),
                        null
                    };
                    break;
            }
            // Fills the reserved last slot, so the item-formula change runs after the paste steps
            // and is undone before them.
            if (_includeItemFormula)
            {
                actions[actions.Length - 1] = new CellRangePropertyUndoAction(activeSheet, CellPropertyUndoType.ItemFormula, newDctItemFormula, isSample);
            }
        }

        /// <summary>
        /// SaveUndoState always returns true here, so every non-null step runs. The &amp;= still
        /// runs later steps after a failure, but the overall result becomes false.
        /// </summary>
        public override bool PerformUndoAction(object sender)
        {
            bool result = false;
            if (SaveUndoState())
            {
                result = true;
                foreach (UndoAction undoAction in actions)
                {
                    if (undoAction != null)
                    {
                        result &= undoAction.PerformUndoAction(sender);
                    }
                }
            }
            // Leaves one cell selected at the range's top-left, with the active cell put back;
            // sheet-less instances skip this.
            if (activeSheet != null)
            {
                activeSheet.ClearSelection();
                activeSheet.SetActiveCell(activeRow, activeCol);
                activeSheet.AddSelection(startRow, startColumn, 1, 1);
            }
            return result;
        }

        protected override bool SaveUndoState()
        {
            return true;
        }

        /// <summary>
        /// Unlike PerformUndoAction, this stops at the first step whose undo fails, leaving the
        /// earlier steps unreverted. It returns false when no steps were built.
        /// </summary>
        public override bool Undo(object sender)
        {
            bool result = false;
            if (actions != null)
            {
                result = true;
                // Last step first, so each step's undo finds the state that step left.
                UndoAction[] reversedActions = actions.Reverse().ToArray();
                foreach (UndoAction undoAction in reversedActions)
                {
                    if (undoAction == null)
                    {
                        continue;
                    }
                    result &= undoAction.Undo(sender);
                    if (!result)
                    {
                        return result;
                    }
                }
            }
            return result;
        }

        public override string ToString()
        {
            return "Paste Special";
        }
    }
}
