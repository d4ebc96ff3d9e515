using System.Collections.Generic;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for a cell format dialog over the workbook's selection: applies each format
    /// whose add flag is set from its "row:column" dictionary (as CellRangePropertyUndoAction),
    /// turns word wrap on when autoNewLineAction is set and merges the selection when
    /// mergeCellAction is set, all undone and redone as one step.
    /// </summary>
    public class CellRangeFormateUndoAction : SelectedRangeUndoAction
    {
        private KDSWorkBook currWorkBook;

        /// <summary>
        /// Performed in order and undone in reverse; the merge comes last because merging
        /// changes the selection the word wrap works on.
        /// </summary>
        private List<UndoAction> actions = new List<UndoAction>();

        public CellRangeFormateUndoAction(KDSWorkBook kDSWorkBook, bool addHAlignAction, Dictionary<string, object> newDctHAlign, bool addVAlignAction, Dictionary<string, object> newDctVAlign, bool autoNewLineAction, bool mergeCellAction, bool addFontAction, Dictionary<string, object> newDctFont, bool addForeColorAction, Dictionary<string, object> newDctForeColor, bool addBorderAction, Dictionary<string, object> newDctBorder, bool addBackColorAction, Dictionary<string, object> newDctBackColor, bool isSample)
            : base(kDSWorkBook, kDSWorkBook.ActiveSheet)
        {
            this.currWorkBook = kDSWorkBook;
            KDRange selection = kDSWorkBook.Selection;
            this.AddPropertyAction(addHAlignAction, CellPropertyUndoType.HAlign, newDctHAlign, isSample);
            this.AddPropertyAction(addVAlignAction, CellPropertyUndoType.VAlign, newDctVAlign, isSample);
            this.AddPropertyAction(addFontAction, CellPropertyUndoType.Font, newDctFont, isSample);
            this.AddPropertyAction(addForeColorAction, CellPropertyUndoType.ForeColor, newDctForeColor, isSample);
            this.AddPropertyAction(addBorderAction, CellPropertyUndoType.Border, newDctBorder, isSample);
            this.AddPropertyAction(addBackColorAction, CellPropertyUndoType.BackColor, newDctBackColor, isSample);
            // The word wrap step undoes by turning wrap off, so it is only added when the
            // selection is not wrapped already.
            if (autoNewLineAction && !selection.Format.WordWrap)
            {
                this.actions.Add(new CellRangeWordWrapUndoAction(kDSWorkBook, true));
            }
            if (mergeCellAction)
            {
                this.actions.Add(new CellRangeMergeUndoAction(kDSWorkBook, true));
            }
        }

        private void AddPropertyAction(bool add, CellPropertyUndoType type, Dictionary<string, object> newProperty, bool isSample)
        {
            if (add)
            {
                this.actions.Add(new CellRangePropertyUndoAction(this.activeSheet, type, newProperty, isSample));
            }
        }

        /// <summary>
        /// Every step runs even when an earlier one fails; the result is true only if all
        /// succeeded.
        /// </summary>
        public override bool PerformUndoAction(object sender)
        {
            if (!this.SaveUndoState())
            {
                return false;
            }
            bool result = true;
            foreach (UndoAction action in this.actions)
            {
                this.Select();
                result &= action.PerformUndoAction(sender);
            }
            return result;
        }

        /// <summary>
        /// Each step saves its own state when performed; an empty format changes nothing and is
        /// not recorded.
        /// </summary>
        protected override bool SaveUndoState()
        {
            return this.actions.Count > 0;
        }

        public override bool Undo(object sender)
        {
            bool result = true;
            for (int i = this.actions.Count - 1; i >= 0; i--)
            {
                this.Select();
                result &= this.actions[i].Undo(sender);
            }
            return result;
        }

        public override string ToString()
        {
            return "Cell Range Format Undo Action";
        }

        /// <summary>
        /// Puts the sheet and selection back before each step, since the word wrap step works
        /// on the current selection.
        /// </summary>
        protected override void Select()
        {
            this.currWorkBook.ActiveSheet = this.activeSheet;
            base.Select();
        }
    }
}
