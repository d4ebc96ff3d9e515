/*
 * Tests the workbook's formula calculation: manual and automatic modes, a custom function added to
 * a sheet, statistics over a selection, dates in ranges, unparsable formulas, and undo and redo of
 * a calculated range. Each test builds a workbook on a form through NewBook and fills cells by
 * zero-based row and column. It then reads values and formulas back, and formulas come back
 * without their leading "=". ProductFunction is the custom function the formula MYFN reaches.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using FarPoint.CalcEngine;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// A host's formula function: the product of the cells of its range, read through KDCalc.
    /// </summary>
    public class ProductFunction : FunctionInfo
    {
        /// <summary>
        /// Formulas reach the function by this name, so "=MYFN(A1:A3)" resolves only while it is
        /// added to the sheet.
        /// </summary>
        public override string Name => "MYFN";

        public override object Evaluate(object[] args)
        {
            // Starting at 1 makes a range with no cells give 1. For A1:A3 holding 2, 3 and 4, the
            // loop gives 2 × 3 × 4 = 24.
            double product = 1;
            for (int i = 0; i < KDCalc.GetCalcCellCount(args[0]); i++)
            {
                product *= Convert.ToDouble(KDCalc.GetCalcCellValue(args[0], i));
            }
            return product;
        }
    }

    public class CalculationTests
    {
        /// <summary>
        /// The book is hosted on the form the test disposes through its using block, and its mode
        /// is set before any cell is filled.
        /// </summary>
        private static KDSWorkBook NewBook(Form form, KDSEnums.CalculationMode mode)
        {
            KDSWorkBook book = new KDSWorkBook();
            form.Controls.Add(book);
            book.CalculationMode = mode;
            return book;
        }

        [Fact]
        public void FormulasGiveTheirValuesAfterRecalculate()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form, KDSEnums.CalculationMode.Manual);
                KDSWorkSheet sheet = book.ActiveSheet;
                sheet.SetValue(0, 0, 1.0);
                sheet.SetValue(0, 1, 2.0);
                sheet.SetValue(1, 0, 3.0);
                sheet.SetValue(1, 1, 4.0);
                sheet.SetFormula(2, 0, "=A1+B1*2");
                sheet.SetFormula(2, 1, "=SUM(A1:B2)");
                // In Manual mode a formula cell holds no value until Recalculate is called.
                Assert.Null(sheet.GetValue(2, 0));
                book.Recalculate();
                // A1+B1*2 is 1 + 2 × 2 = 5, and SUM(A1:B2) is 1 + 2 + 3 + 4 = 10.
                Assert.Equal(5.0, sheet.GetValue(2, 0));
                Assert.Equal(10.0, sheet.GetValue(2, 1));
                Assert.Equal("SUM(A1:B2)", sheet.GetFormula(2, 1));
                Assert.True(sheet.IsValidFormula(2, 1));
                // A sheet added later keeps the workbook's Manual mode.
                book.Sheets.Add();
                // Index 1 is the sheet just added after the active one.
                KDSWorkSheet added = book.Sheets[1];
                added.SetValue(0, 0, 1.0);
                added.SetFormula(0, 1, "=A1+1");
                Assert.Null(added.GetValue(0, 1));
            }
        }

        [Fact]
        public void AutomaticModeUpdatesTheResultWhenAValueChanges()
        {
            using (Form form = new Form())
            {
                KDSWorkSheet sheet = NewBook(form, KDSEnums.CalculationMode.Automatic).ActiveSheet;
                sheet.SetValue(0, 0, 1.0);
                sheet.SetFormula(0, 2, "=A1*10");
                Assert.Equal(10.0, sheet.GetValue(0, 2));
                sheet.SetValue(0, 0, 2.0);
                Assert.Equal(20.0, sheet.GetValue(0, 2));
                // A sheet loaded from its blob, or given another data model, still recalculates
                // and keeps its row list.
                sheet.DataBlob = sheet.DataBlob;
                // After the blob reload the formula still follows A1: 3 × 10 = 30.
                sheet.SetValue(0, 0, 3.0);
                Assert.Equal(30.0, sheet.GetValue(0, 2));
                sheet.Rows.Add(1);
                // The row list must still agree with the row count after the reload.
                Assert.Equal(sheet.RowCount, sheet.Rows.Count);
                KDSWorkSheet source = NewBook(form, KDSEnums.CalculationMode.Manual).ActiveSheet;
                source.SetValue(0, 0, 1.0);
                source.SetFormula(0, 2, "=A1*5");
                // Taking the other sheet's model brings its formula "=A1*5" along. With A1 set to
                // 4 the result is therefore 20, not 40, and this sheet recalculates it
                // automatically.
                sheet.DataModel = source.DataModel;
                sheet.SetValue(0, 0, 4.0);
                Assert.Equal(20.0, sheet.GetValue(0, 2));
            }
        }

        [Fact]
        public void CustomFunctionReadsItsRangeThroughKDCalc()
        {
            using (Form form = new Form())
            {
                KDSWorkSheet sheet = NewBook(form, KDSEnums.CalculationMode.Manual).ActiveSheet;
                sheet.SetValue(0, 0, 2.0);
                sheet.SetValue(1, 0, 3.0);
                sheet.SetValue(2, 0, 4.0);
                sheet.SetFormula(3, 0, "=MYFN(A1:A3)");
                // The function is added after the formula is set, and the next Recalculate
                // resolves it: 2 × 3 × 4 = 24.
                sheet.AddKDSFunctionInfo(new ProductFunction());
                sheet.Recalculate();
                Assert.Equal(24.0, sheet.GetValue(3, 0));

                sheet.ClearCustomFunctions();
                sheet.Recalculate();
                // With the custom functions cleared, MYFN no longer resolves and the cell's
                // formula is reported as not valid.
                Assert.False(sheet.IsValidFormula(3, 0));

                // The same function is added again by its assembly-qualified type name instead of
                // an instance.
                sheet.AddKDSFunctionInfo(typeof(ProductFunction).AssemblyQualifiedName);
                sheet.RecalculateAll();
                Assert.True(sheet.IsValidFormula(3, 0));
            }
        }

        /// <summary>
        /// The library hands the numbers over as text in the user's culture, here one with a decimal comma.
        /// </summary>
        [Fact]
        public void GetRangeCalcResultGivesSumAverageMaxAndMinOfTheSelection()
        {
            // The culture is restored in the finally block so later tests don't run with a decimal
            // comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (Form form = new Form())
                {
                    KDSWorkBook book = NewBook(form, KDSEnums.CalculationMode.Manual);
                    KDSWorkSheet sheet = book.ActiveSheet;
                    sheet.SetValue(0, 0, 1.5);
                    sheet.SetValue(1, 0, 2.0);
                    sheet.SetValue(2, 0, 5.5);
                    sheet.SetValue(3, 0, "total");
                    // The selection is four rows by one column from A1. The text "total" counts
                    // toward Count (4) but not toward the numbers: Sum 1.5 + 2 + 5.5 = 9, Average
                    // 9 / 3 = 3.
                    sheet.AddSelection(0, 0, 4, 1);
                    var result = book.Selection.GetRangeCalcResult();
                    Assert.Equal(9.0, result["Sum"]);
                    Assert.Equal(3.0, result["Average"]);
                    Assert.Equal(5.5, result["Max"]);
                    Assert.Equal(1.5, result["Min"]);
                    Assert.Equal(4, result["Count"]);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DatesInARangeCountAsTheirSerialNumbers()
        {
            using (Form form = new Form())
            {
                KDSWorkSheet sheet = NewBook(form, KDSEnums.CalculationMode.Manual).ActiveSheet;
                sheet.SetValue(0, 0, new DateTime(2024, 3, 5));
                sheet.SetValue(1, 0, new DateTime(2024, 3, 9));
                sheet.SetFormula(2, 0, "=MAX(A1:A2)-MIN(A1:A2)");
                sheet.SetFormula(3, 0, "=COUNT(A1:A2)");
                sheet.Recalculate();
                // Dates take part as serial day numbers, so two dates four days apart give MAX −
                // MIN = 4, and COUNT counts both.
                Assert.Equal(4.0, sheet.GetValue(2, 0));
                Assert.Equal(2.0, sheet.GetValue(3, 0));
            }
        }

        [Fact]
        public void UnparsableFormulaLeavesTheCellAsTheLibrarySays()
        {
            using (Form form = new Form())
            {
                KDSWorkSheet sheet = NewBook(form, KDSEnums.CalculationMode.Manual).ActiveSheet;
                sheet.SetFormula(0, 1, "=1+1");
                // Assigning the unparsable formula through a range leaves the cell's earlier
                // formula in place.
                sheet.GetRange("B1").Formula = "=SUM(A1";
                Assert.Equal("1+1", sheet.GetFormula(0, 1));
                // The same formula set through SetFormula clears the cell's formula instead.
                sheet.SetFormula(0, 1, "=SUM(A1");
                Assert.Equal("", sheet.GetFormula(0, 1));
            }
        }

        [Fact]
        public void CalcRangeThenUndoRestoresTheCells()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form, KDSEnums.CalculationMode.Automatic);
                KDSWorkSheet sheet = book.ActiveSheet;
                sheet.SetValue(0, 0, 1.0);
                sheet.SetValue(1, 0, 2.0);
                sheet.SetValue(2, 0, 3.0);
                sheet.AddSelection(0, 0, 3, 1);
                // The sum of the selected A1:A3 is written as a formula into A4 below it: 1 + 2 +
                // 3 = 6.
                book.PerformCalculateCellRangeUndoAction("Sum");
                Assert.Equal("SUM(A1:A3)", sheet.GetFormula(3, 0));
                Assert.Equal(6.0, sheet.GetValue(3, 0));
                // Undo removes A4's formula and value but leaves the summed cells untouched.
                book.Undo();
                Assert.Equal("", sheet.GetFormula(3, 0));
                Assert.Null(sheet.GetValue(3, 0));
                Assert.Equal(3.0, sheet.GetValue(2, 0));
                // Redone from another sheet, it calculates on its own sheet again.
                book.Sheets.Add();
                book.ActiveSheet = book.Sheets[1];
                // With another sheet active, Redo writes the formula back on the sheet it was
                // first done on.
                book.Redo();
                Assert.Equal("SUM(A1:A3)", sheet.GetFormula(3, 0));
                Assert.Equal("", book.Sheets[1].GetFormula(3, 0));
            }
        }
    }
}
