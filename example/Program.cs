/*
 * Builds a window filled by a workbook control, sets the workbook to automatic calculation, and
 * writes a label, two numbers and a SUM formula into the active sheet's first row. It then runs
 * the form's message loop.
 */
using System;
using System.Windows.Forms;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;

namespace KDS20Lib.Example
{
    /// <summary>
    /// Shows a workbook in a window with a few cells set through the library's sheet.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "KDS20Lib", Width = 800, Height = 500 };
            KDSWorkBook book = new KDSWorkBook { Dock = DockStyle.Fill };
            form.Controls.Add(book);
            book.CalculationMode = KDSEnums.CalculationMode.Automatic;
            KDSWorkSheet sheet = book.ActiveSheet;
            sheet.SetValue(0, 0, "Total");
            sheet.SetValue(0, 1, 12);
            sheet.SetValue(0, 2, 30);
            // Row and column indexes are zero-based, so (0, 3) is D1, and B1:C1 covers the 12 and
            // 30 written above.
            sheet.SetFormula(0, 3, "SUM(B1:C1)");
            Application.Run(form);
        }
    }
}
