using System;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.KDS20Lib;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// The host the tests share: a workbook docked in a shown form.
    /// </summary>
    internal static class Host
    {
        /// <summary>
        /// Runs the test on the workbook and its active sheet.
        /// </summary>
        public static void Run(Action<KDSWorkBook, KDSWorkSheet> test)
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = new KDSWorkBook { Dock = DockStyle.Fill };
                form.Controls.Add(book);
                form.Show();
                test(book, book.ActiveSheet);
            }
        }

        /// <summary>
        /// Selects rowCount by columnCount cells from (row, column), the active cell at (row, column).
        /// </summary>
        public static void Select(KDSWorkSheet sheet, int row, int column, int rowCount, int columnCount)
        {
            sheet.ClearSelection();
            sheet.SetActiveCell(row, column);
            sheet.AddSelection(row, column, rowCount, columnCount);
        }
    }
}
