// Stand-in for the FarPoint grid's formula box: a text box showing the active cell's formula (or text) and writing back what is typed.
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    public class FormulaTextBox : TextBox
    {
        private FpSpread spread;

        /// <summary>
        /// Follows the grid's active cell from now on, and the text typed in its cell editor.
        /// </summary>
        public void Attach(FpSpread kdsCtrl)
        {
            spread = kdsCtrl;
            spread.SelectionChanged += (sender, e) => ShowActiveCell();
            spread.ActiveSheetChanged += (sender, e) => ShowActiveCell();
            spread.Change += (sender, e) => ShowActiveCell();
            spread.EditModeOn += (sender, e) =>
            {
                if (spread.EditingControl is TextBox editor)
                {
                    editor.TextChanged += (o, a) => f(editor.Text);
                    f(editor.Text);
                }
            };
            ShowActiveCell();
        }

        private void ShowActiveCell()
        {
            Cell cell = spread.ActiveSheet?.ActiveCell;
            Text = cell == null ? "" : cell.Formula != "" ? "=" + cell.Formula : cell.Text;
        }

        /// <summary>
        /// The grid's writes of what the user types in a cell; a derived box can tell them by this method's name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Enter writes the box's text to the active cell when it may change (as the grid's editor would); Escape shows
        /// the cell again.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            SheetView sheet = spread?.ActiveSheet;
            if (sheet != null && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape))
            {
                e.SuppressKeyPress = true;
                spread.EndEdit(false);
                if (e.KeyCode == Keys.Enter && FpSpread.CanChange(sheet, sheet.ActiveRow.Index, sheet.ActiveColumn.Index))
                {
                    spread.Store(sheet, sheet.ActiveRow.Index, sheet.ActiveColumn.Index, Text);
                }
                ShowActiveCell();
            }
        }
    }
}
