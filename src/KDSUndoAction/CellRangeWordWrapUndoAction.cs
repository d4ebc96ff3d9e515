/*
 * Toggles word wrap on the workbook for undo and redo. PerformUndoAction calls AutoNewLine with
 * the stored flag and Undo calls it with the opposite flag, so undoing assumes the state before
 * the action was the inverse. SaveUndoState records nothing and always succeeds.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    internal class CellRangeWordWrapUndoAction : FarPoint.Win.Spread.UndoRedo.UndoAction
    {
        public CellRangeWordWrapUndoAction(KDSWorkBook book, bool newLine)
        {
            this.currWorkBook = book;
            this.autoNewLine = newLine;
        }

        public override bool PerformUndoAction(object sender)
        {
            this.currWorkBook.AutoNewLine(this.autoNewLine);
            return true;
        }

        protected override bool SaveUndoState()
        {
            return true;
        }

        public override string ToString()
        {
            return "Cell WordWrap";
        }

        public override bool Undo(object sender)
        {
            this.currWorkBook.AutoNewLine(!this.autoNewLine);
            return true;
        }

        private KDSWorkBook currWorkBook;

        private bool autoNewLine;
    }
}
