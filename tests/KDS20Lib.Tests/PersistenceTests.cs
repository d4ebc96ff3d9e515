/*
 * Round-trips workbooks through the blob from GetBlob, through a sample-sheet file and through
 * Excel streams, and checks what survives each path. NewBook adds each workbook to the given form
 * and sets calculation to automatic, so the copies can be checked for computed formula values. The
 * blob test covers sheet order, number and accounting formats, notes, merges, formulas that refer
 * to another sheet, and formula settings for the sheet and the workbook. The Excel tests show
 * values, formulas and sheet names surviving xlsx, and xls keeping a built-in formula but only the
 * computed value of a custom one.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Kingdee.BOS;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.KDSReportEntity;
using Kingdee.BOS.KDSReportEntity.BusinessClass;
using Kingdee.BOS.KDSReportEntity.Model;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    public class PersistenceTests
    {
        private static KDSWorkBook NewBook(Form form)
        {
            KDSWorkBook book = new KDSWorkBook();
            form.Controls.Add(book);
            book.CalculationMode = KDSEnums.CalculationMode.Automatic;
            return book;
        }

        [Fact]
        public void BlobKeepsSheetsFormulasFormatsMergesNotesAndReportSettings()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form);
                KDSWorkSheet first = book.ActiveSheet;
                // The sheet added here is the one the test then reads at index 1.
                book.Sheets.Add(null, null, book.ActiveSheet);
                KDSWorkSheet second = book.Sheets[1];
                first.SetValue(0, 0, 1234.5);
                // Two decimal places with a comma separator make 1234.5 show as "1,234.50" after
                // reopening.
                first.GetRange("A1").Format = new KDNumberFormat { DecimalPlaces = 2, ShowSeparator = true, Separator = "," };
                first.SetNote(0, 0, "checked");
                first.SetValue(0, 1, 1234.5);
                // The accounting format with a "$" symbol and three decimal places shows the same
                // value as "$1,234.500".
                first.GetRange("B1").Format = new KDAccountFormat { ShowCurrencySymbol = true, CurrencySymbol = "$", DecimalPlaces = 3 };
                first.SetActiveCell(1, 1);
                // The selection starts at B2 and spans two rows by three columns; once merged, B2
                // in the copy reports a column span of 3.
                first.AddSelection(1, 1, 2, 3);
                book.Selection.Merge(KDSEnums.enuHAlign.Center, KDSEnums.enuVAlign.Center);
                first.SheetFormulaDefaultParams = new FormulaDefaultParams();
                WorkBookExtProperty ext = new WorkBookExtProperty();
                // The recalculation order puts the second sheet under key 1 and the first sheet
                // under key 2; the copy keeps the entry under key 1.
                ext.FormulaDefaultParams.RecalSheetOrder[1] = second.Name;
                ext.FormulaDefaultParams.RecalSheetOrder[2] = first.Name;
                book.KDSCtrlExtProperty = ext;
                second.SetValue(0, 0, 2);
                // The formula mixes both sheets: with A1 = 2 here and 1234.5 on the first sheet,
                // the copy computes 2*10 + 1234.5 = 1254.5.
                second.SetFormula(0, 1, "A1*10+" + first.Name + "!A1");

                KDSWorkBook copy = NewBook(form);
                // The blob is opened in a separate workbook, so every check below reads data
                // restored from the blob.
                copy.Open(book.GetBlob());

                Assert.Equal(2, copy.Sheets.Count);
                Assert.Equal(second.Name, copy.Sheets[1].Name);
                Assert.Equal("1,234.50", copy.Sheets[0].GetText(0, 0));
                Assert.Equal("$1,234.500", copy.Sheets[0].GetText(0, 1));
                Assert.Equal("checked", copy.Sheets[0].GetNote(0, 0));
                Assert.Equal(3, copy.Sheets[0].GetRange("B2").ColumnSpan);
                Assert.Equal("A1*10+" + first.Name + "!A1", copy.Sheets[1].GetFormula(0, 1));
                Assert.NotNull(copy.Sheets[0].SheetFormulaDefaultParams);
                Assert.Equal(second.Name, copy.KDSCtrlExtProperty.FormulaDefaultParams.RecalSheetOrder[1]);
                Assert.Equal(1254.5, Convert.ToDouble(copy.Sheets[1].GetValue(0, 1)));
            }
        }

        [Fact]
        public void SampleSheetIsInsertedOnceFromItsFile()
        {
            string file = Path.GetTempFileName();
            try
            {
                using (Form form = new Form())
                {
                    KDSWorkBook source = NewBook(form);
                    source.ActiveSheet.SetValue(2, 1, "sample");
                    source.Sheets.RenameSheet(source.ActiveSheet.Name, "Sample");
                    // The test needs Save to return true before the file is used as a sample.
                    Assert.True(source.ActiveSheet.Save(file, false));

                    KDSWorkBook book = NewBook(form);
                    // InsertSampleSheet returns the name of the inserted sheet, which is the name
                    // it had in the file.
                    Assert.Equal("Sample", book.InsertSampleSheet(new Context(), file));
                    Assert.Equal("sample", book.Sheets["Sample"].GetValue(2, 1));
                    // Inserting the same sample again, this time from the file's bytes, throws,
                    // and the count stays at 2: the new book's own sheet plus Sample.
                    Assert.ThrowsAny<Exception>(() => book.InsertSampleSheet(File.ReadAllBytes(file)));
                    Assert.Equal(2, book.Sheets.Count);
                }
            }
            finally
            {
                // The delete runs in finally, so the temp file is removed even when a check fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void XlsxKeepsValuesAndFormulas()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form);
                book.ActiveSheet.SetValue(0, 0, 3);
                book.ActiveSheet.SetValue(0, 1, "text");
                book.ActiveSheet.SetFormula(1, 0, "A1*2");
                MemoryStream stream = new MemoryStream();
                // Only the sheet whose name is passed is written to the stream, in xlsx form.
                book.SaveExcel(book.KDSCtrl, null, "xlsx", new[] { book.ActiveSheet.Name }, stream, true);

                KDSWorkBook copy = NewBook(form);
                FarPoint.Win.Spread.FpSpread grid = copy.KDSCtrl;
                // The copy reads a new stream over the saved bytes, so reading starts at position
                // 0.
                copy.OpenExcel(new MemoryStream(stream.ToArray()));

                // The file opens into the grid the control shows, and a file that is not Excel
                // leaves its sheets as they were.
                KDSWorkSheet sheet = copy.Sheets[0];
                Assert.Same(grid, copy.KDSCtrl);
                Assert.Same(grid.Sheets[0], sheet.KDSSheet);
                Assert.ThrowsAny<Exception>(() => copy.OpenExcel(new MemoryStream(new byte[] { 1, 2, 3 })));
                Assert.Equal(1, copy.Sheets.Count);
                Assert.Equal(book.ActiveSheet.Name, sheet.Name);
                Assert.Equal(3.0, sheet.GetValue(0, 0));
                Assert.Equal("text", sheet.GetValue(0, 1));
                Assert.Equal("A1*2", sheet.GetFormula(1, 0));
                // The formula is recomputed after loading: A1 is 3, so A1*2 gives 6.
                Assert.Equal(6.0, sheet.GetValue(1, 0));
            }
        }

        [Fact]
        public void XlsOfTwoSheetsLosesCustomFunctionFormulas()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form);
                book.Sheets.Add(null, null, book.ActiveSheet);
                KDSWorkSheet first = book.Sheets[0], second = book.Sheets[1];
                // ProductFunction supplies MYFN to the first sheet; with A1 = 4 and B1 = 2, the
                // copy keeps 8 as the result.
                first.AddKDSFunctionInfo(new ProductFunction());
                first.SetValue(0, 0, 4);
                first.SetValue(0, 1, 2);
                first.SetFormula(0, 2, "MYFN(A1:B1)");
                second.SetFormula(0, 0, "SUM(1,2)");
                MemoryStream stream = new MemoryStream();
                book.SaveExcel(book.KDSCtrl, new KDSContext(), "xls", new[] { first.Name, second.Name }, stream);

                KDSWorkBook copy = NewBook(form);
                copy.OpenExcel(new MemoryStream(stream.ToArray()));

                // In xls the custom formula comes back empty but keeps its last value of 8, while
                // the built-in SUM formula on the second sheet survives as written.
                Assert.Equal("", copy.Sheets[0].GetFormula(0, 2));
                Assert.Equal(8.0, copy.Sheets[0].GetValue(0, 2));
                Assert.Equal("SUM(1,2)", copy.Sheets[1].GetFormula(0, 0));
            }
        }
    }
}
