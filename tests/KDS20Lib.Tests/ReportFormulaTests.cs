/*
 * Tests the formula settings of a report workbook. These are the recalculation sheet order kept in
 * its formula default params as sheets are added, renamed and removed, and which params object a
 * sheet lookup returns. Further tests build formulas from bracketed codes, stamp numbers and name
 * the currency unit. Each test makes its own KDSWorkBook inside a Form that its using block
 * disposes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Kingdee.BOS.KDSReportCommon.BusinessEntity;
using Kingdee.BOS.KDSReportEntity.BusinessClass;
using Kingdee.BOS.KDSReportEntity.Model;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    public class ReportFormulaTests
    {
        /// <summary>
        /// Adding the workbook to the form's controls ties its lifetime to the form, which each
        /// test disposes at the end.
        /// </summary>
        private static KDSWorkBook NewBook(Form form)
        {
            KDSWorkBook book = new KDSWorkBook();
            form.Controls.Add(book);
            return book;
        }

        /// <summary>
        /// Sorts RecalSheetOrder by key and joins it as "key:name" pairs, so one string such as
        /// "1:Cash" can be compared whatever the dictionary's own order.
        /// </summary>
        private static string Order(KDSWorkBook book)
        {
            return string.Join(",", book.GetFormulaDefaultParams().RecalSheetOrder.OrderBy(p => p.Key).Select(p => p.Key + ":" + p.Value));
        }

        [Fact]
        public void RecalSheetOrderFollowsAddedRenamedAndRemovedSheets()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form);
                book.KDSCtrlExtProperty = new WorkBookExtProperty();
                book.IsOpenCompleted = true;
                book.Sheets.Add();
                string added = book.Sheets[1].Name;
                Assert.Equal("1:Sheet1,2:" + added, Order(book));
                // OldSheetName is set to the current name before each RenameSheet. Renaming Sheet1
                // to Cash replaces the name stored at key 1.
                book.OldSheetName = "Sheet1";
                book.Sheets.RenameSheet("Sheet1", "Cash");
                Assert.Equal("1:Cash,2:" + added, Order(book));
                book.OldSheetName = added;
                // "CASH" differs from "Cash" only in case, and the rename leaves the second sheet
                // with its old name.
                book.Sheets.RenameSheet(added, "CASH");
                Assert.Equal(added, book.Sheets[1].Name);
                book.Sheets.Remove(added);
                Assert.Equal("1:Cash", Order(book));
            }
        }

        [Fact]
        public void FormulaDefaultParamsComeFromTheSheetThenTheWorkbook()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form);
                KDSWorkSheet sheet = book.ActiveSheet;
                FormulaDefaultParams own = new FormulaDefaultParams();
                sheet.SheetFormulaDefaultParams = own;
                KDDynamicRangeSchemeGroup schemes = new KDDynamicRangeSchemeGroup();
                sheet.DynamicRangeSchemeList = schemes;
                // The lookup by a sheet's FSheetID string returns that sheet's own params.
                Assert.Same(own, book.GetFormulaDefaultParams(sheet.FSheetID.ToString()));
                Assert.Same(schemes, sheet.DynamicRangeSchemeList);
                WorkBookExtProperty ext = new WorkBookExtProperty();
                ext.FormulaDefaultParams.RecalSheetOrder[1] = "Sheet1";
                ext.FormulaDefaultParams.RecalSheetOrder[2] = "LastEmptySheet";
                book.KDSCtrlExtProperty = ext;
                Assert.Same(ext.FormulaDefaultParams, book.GetFormulaDefaultParams());
                // With the sheet's params cleared, the lookup falls back to the workbook's. By
                // then the entry naming LastEmptySheet, which no sheet has, is gone, leaving only
                // key 1.
                sheet.SheetFormulaDefaultParams = null;
                Assert.Same(ext.FormulaDefaultParams, book.GetFormulaDefaultParams(sheet.FSheetID.ToString()));
                Assert.Equal(new[] { 1 }, ext.FormulaDefaultParams.RecalSheetOrder.Keys);
            }
        }

        [Fact]
        public void FillCellFormulaAndSumFormulaBuildFormulas()
        {
            using (Form form = new Form())
            {
                KDSWorkSheet sheet = NewBook(form).ActiveSheet;
                // Only the first call is true; the code "2" or a blank formula gives false.
                Assert.True(sheet.IsNeddFillCellFormula("1", "Acct", "=Acct()"));
                Assert.False(sheet.IsNeddFillCellFormula("2", "Acct", "=Acct()"));
                Assert.False(sheet.IsNeddFillCellFormula("1", "Acct", " "));
                // Each bracketed code in "[1001]+[1002]" becomes an Acct call. The first item of
                // the comma list and the code are quoted, the next two items are quoted, and the
                // last three are left bare.
                sheet.FillCellFormula(0, 0, "Acct", "[1001]+[1002]", "BM,1,2,3,4,5");
                Assert.Equal("Acct(\"BM\",\"1001\",\"1\",\"2\",3,4,5)+Acct(\"BM\",\"1002\",\"1\",\"2\",3,4,5)", sheet.GetFormula(0, 0));
                // The tags tie codes 101 and 102 to B2 and B3 for FillSumFormula.
                sheet.KDSSheet.Cells[1, 1].Tag = "Item(101,A)";
                sheet.SetValue(1, 1, 3.0);
                sheet.KDSSheet.Cells[2, 1].Tag = "Item(102,A)";
                sheet.SetValue(2, 1, 4.0);
                // The key "3|1|A" puts the result at row 3, column 1 (B4). [101] and [102] become
                // B2+B3, and [999], which has no tagged cell, is left out together with its minus
                // sign.
                sheet.FillSumFormula(new Dictionary<string, string> { { "3|1|A", "[101]+[102]-[999]" } }, "Item");
                Assert.Equal("B2+B3", sheet.GetFormula(3, 1));
            }
        }

        [Fact]
        public void StampCellsAndCurrencyUnitName()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form);
                KDSWorkSheet sheet = book.ActiveSheet;
                sheet.SetValue(0, 0, 42.0);
                sheet.SetValue(1, 0, "abc");
                sheet.SetValue(2, 0, 1234567.0);
                sheet.SetActiveCell(0, 0);
                sheet.AddSelection(0, 0, 3, 1);
                // Over A1:A3 the stamp turns 42.0 into the text "000042" and leaves the text "abc"
                // and 1234567.0 as they were.
                book.Selection.SetStampCell();
                Assert.Equal("000042", sheet.GetValue(0, 0));
                Assert.Equal("abc", sheet.GetValue(1, 0));
                Assert.Equal(1234567.0, sheet.GetValue(2, 0));
                Assert.Equal("元", sheet.GetCurrUnitName());
                // The default unit name is "元"; setting FCurrUnit to 4 gives "万元".
                sheet.FCurrUnit = 4;
                Assert.Equal("万元", sheet.GetCurrUnitName());
            }
        }
    }
}
