using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for a formula typed in the formula editor, set on a block of rowCount by
    /// columnCount cells from (row, column).
    /// </summary>
    public class FormulaEditorUndoAction : UndoAction
    {
        private SheetView sheetView;

        private int row;

        private int column;

        private int rowCount;

        private int columnCount;

        private string formula;

        /// <summary>
        /// Each cell's formula and value before the edit.
        /// </summary>
        private Tuple<string, object>[,] oldCells;

        public FormulaEditorUndoAction(SheetView sheetView, int row, int column, int n1, int n2, string formula)
        {
            this.sheetView = sheetView;
            this.row = row;
            this.column = column;
            this.rowCount = n1;
            this.columnCount = n2;
            this.formula = formula;
        }

        /// <summary>
        /// A formula the grid cannot parse changes nothing and the action is not recorded.
        /// </summary>
        public override bool PerformUndoAction(object sender)
        {
            if (!this.SaveUndoState())
            {
                return false;
            }
            try
            {
                this.sheetView.Cells[this.row, this.column, this.row + this.rowCount - 1, this.column + this.columnCount - 1].Formula = this.formula;
            }
            catch (ParseException)
            {
                return false;
            }
            this.Select();
            return true;
        }

        protected override bool SaveUndoState()
        {
            if (this.sheetView == null || !new CellRange(this.row, this.column, this.rowCount, this.columnCount).IsValidRange(this.sheetView))
            {
                return false;
            }
            this.oldCells = new Tuple<string, object>[this.rowCount, this.columnCount];
            for (int i = 0; i < this.rowCount; i++)
            {
                for (int j = 0; j < this.columnCount; j++)
                {
                    Cell cell = this.sheetView.Cells[this.row + i, this.column + j];
                    this.oldCells[i, j] = Tuple.Create(cell.Formula, cell.Value);
                }
            }
            return true;
        }

        /// <summary>
        /// A cell that had a formula gets it back; any other gets its old value with no formula.
        /// </summary>
        public override bool Undo(object sender)
        {
            if (this.oldCells == null)
            {
                return false;
            }
            for (int i = 0; i < this.rowCount; i++)
            {
                for (int j = 0; j < this.columnCount; j++)
                {
                    Cell cell = this.sheetView.Cells[this.row + i, this.column + j];
                    if (string.IsNullOrEmpty(this.oldCells[i, j].Item1))
                    {
                        cell.ResetFormula();
                        cell.Value = this.oldCells[i, j].Item2;
                    }
                    else
                    {
                        cell.Formula = this.oldCells[i, j].Item1;
                    }
                }
            }
            this.Select();
            return true;
        }

        public override string ToString()
        {
            return "Formula Edit";
        }

        private void Select()
        {
            this.sheetView.SetActiveCell(this.row, this.column);
            this.sheetView.AddSelection(this.row, this.column, this.rowCount, this.columnCount);
        }
    }
}
