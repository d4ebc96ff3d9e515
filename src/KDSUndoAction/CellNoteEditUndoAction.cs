/*
 * Records a single cell's note change for the spreadsheet's undo and redo stack. PerformUndoAction
 * first calls SaveUndoState to capture the cell's current note into oldNote, then writes newNote;
 * Undo writes oldNote back. Both directions turn blank or whitespace-only text into an empty
 * string, skip the write when the note already matches, resize the note's drawing object, and move
 * the active cell and selection to the edited cell. The result is true only when the note text
 * actually changed.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class CellNoteEditUndoAction : FarPoint.Win.Spread.UndoRedo.UndoAction
    {
        public CellNoteEditUndoAction(FarPoint.Win.Spread.SheetView sheetView, int row, int column, string newNote)
        {
            this.sheetView = sheetView;
            this.row = row;
            this.column = column;
            this.newNote = newNote;
        }

        public override bool PerformUndoAction(object sender)
        {
            bool result = false;
            // SaveUndoState runs first so that oldNote holds the note as it was before newNote is
            // written. If the position is out of range, SaveUndoState returns false and nothing is
            // changed.
            if (this.SaveUndoState() && this.sheetView != null && 0 <= this.row && this.row < this.sheetView.RowCount && 0 <= this.column && this.column <= this.sheetView.ColumnCount)
            {
                string note = !string.IsNullOrWhiteSpace(this.newNote) ? this.newNote : string.Empty;
                // A note that already matches returns false, but the active cell and selection
                // below are still moved.
                if (this.sheetView.GetNote(this.row, this.column) != note)
                {
                    this.sheetView.SetNote(this.row, this.column, note);
                    this.sheetView.Cells[this.row, this.column].NoteStyle = FarPoint.Win.Spread.NoteStyle.NoteIndicator;
                    // Note shapes are looked up by an id built from the position; for example, row
                    // 3, column 5 gives "n3_5".
                    string uniqueID = string.Format("n{0}_{1}", this.row, this.column);
                    FarPoint.Win.Spread.DrawingSpace.PSObject noteObject = (FarPoint.Win.Spread.DrawingSpace.PSObject)((FarPoint.Win.Spread.DrawingSpace.PSObject)this.sheetView.NotesContainer).ContainedObjects.Find(uniqueID);
                    if (noteObject != null)
                    {
                        // The found shape is set to 120 by 80 and its StateNotifyList is emptied.
                        // When no shape has that id, only the text and the indicator style are
                        // set.
                        noteObject.Width = 120;
                        noteObject.Height = 80;
                        noteObject.StateNotifyList.Clear();
                    }
                    result = true;
                }
                this.sheetView.SetActiveCell(this.row, this.column);
                this.sheetView.AddSelection(this.row, this.column, 1, 1);
            }
            return result;
        }

        protected override bool SaveUndoState()
        {
            if (this.sheetView != null && 0 <= this.row && this.row < this.sheetView.RowCount && 0 <= this.column && this.column <= this.sheetView.ColumnCount)
            {
                this.oldNote = this.sheetView.GetNote(this.row, this.column);
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return "Note Edit";
        }

        public override bool Undo(object sender)
        {
            bool result = false;
            // Unlike PerformUndoAction, Undo does not call SaveUndoState, so it restores whatever
            // oldNote held from the last save. If no save ran, oldNote is null and the note
            // becomes empty.
            if (this.sheetView == null)
            {
                return result;
            }
            if (0 <= this.row && this.row < this.sheetView.RowCount && 0 <= this.column && this.column <= this.sheetView.ColumnCount)
            {
                string note = !string.IsNullOrWhiteSpace(this.oldNote) ? this.oldNote : string.Empty;
                if (this.sheetView.GetNote(this.row, this.column) != note)
                {
                    this.sheetView.SetNote(this.row, this.column, note);
                    this.sheetView.Cells[this.row, this.column].NoteStyle = FarPoint.Win.Spread.NoteStyle.NoteIndicator;
                    string uniqueID = string.Format("n{0}_{1}", this.row, this.column);
                    FarPoint.Win.Spread.DrawingSpace.PSObject noteObject = (FarPoint.Win.Spread.DrawingSpace.PSObject)((FarPoint.Win.Spread.DrawingSpace.PSObject)this.sheetView.NotesContainer).ContainedObjects.Find(uniqueID);
                    if (noteObject != null)
                    {
                        noteObject.Width = 120;
                        noteObject.Height = 80;
                        noteObject.StateNotifyList.Clear();
                    }
                    result = true;
                }
                this.sheetView.SetActiveCell(this.row, this.column);
                this.sheetView.AddSelection(this.row, this.column, 1, 1);
            }
            return result;
        }

        protected int row;

        protected int column;

        protected string newNote;

        protected string oldNote;

        protected FarPoint.Win.Spread.SheetView sheetView;
    }
}
