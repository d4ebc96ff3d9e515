// Stand-in for the FarPoint grid's formula box: a text box showing the active cell's formula (or text).
using System;

namespace FarPoint.Win.Spread
{
    public class FormulaTextBox : System.Windows.Forms.TextBox
    {
        private FpSpread spread;

        /// <summary>
        /// Follows the grid's active cell from now on.
        /// </summary>
        public void Attach(FpSpread kdsCtrl)
        {
            spread = kdsCtrl;
            spread.SelectionChanged += (s, e) => f();
            spread.ActiveSheetChanged += (s, e) => f();
            f();
        }

        private void f()
        {
            Cell cell = spread.ActiveSheet?.ActiveCell;
            Text = cell == null ? "" : cell.Formula != "" ? "=" + cell.Formula : cell.Text;
        }
    }
}
