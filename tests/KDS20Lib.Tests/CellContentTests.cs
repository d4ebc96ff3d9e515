/*
 * Exercises a worksheet's per-cell content (values, text, notes, tags and item formulas) by
 * writing it through the sheet's Set methods and through KDRange properties, then reading it back
 * through the other route, so both paths are checked against the same cells. Each test runs inside
 * Host.Run, which hands it a workbook and a sheet. Further tests check which clears keep formats
 * or computed values and how notes are turned into item formulas. The last test checks that
 * clearing report formula results reaches every sheet of the book while the formulas themselves
 * stay.
 */
using System.Drawing;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// Cell content set and read back through the sheet and its ranges, cleared, and notes turned into item formulas.
    /// </summary>
    public class CellContentTests
    {
        [Fact]
        public void ContentIsSetAndReadBack()
        {
            Host.Run((book, sheet) =>
            {
                // A fresh sheet starts empty; the later IsEmptySheet check turns false once any
                // content has been written.
                Assert.True(sheet.IsEmptySheet());
                sheet.SetValue(0, 0, 12.5);
                sheet.SetText(0, 1, "7");
                sheet.SetNote(1, 0, "first");
                sheet.SetTag(1, 1, 99);
                sheet.SetItemFormula(2, 0, "Item(Sales)");
                // KDRange takes A1-style addresses as well as row/column pairs; "C3" is row 2,
                // column 2, which the later reads at (2, 2) confirm.
                KDRange c3 = sheet.GetRange("C3");
                c3.Value = "x";
                c3.Note = "second";
                c3.Tag = "t";
                sheet.GetRange(3, 0).ItemFormula = "Item(Cost)";
                sheet.SetValue(60, 0, 1);

                Assert.False(sheet.IsEmptySheet());
                // SetText("7") was stored as the number 7.0, not as a string, and row 1 holds only
                // a note and a tag, so its values read null.
                Assert.Equal(new object[,] { { 12.5, 7.0 }, { null, null } }, sheet.GetArray(0, 0, 2, 2));
                Assert.Equal("12.5", sheet.GetCell(0, 0).Text);
                Assert.Equal("7", sheet.GetText(0, 1));
                Assert.Equal("first", sheet.GetNote(1, 0));
                Assert.Equal(99, sheet.GetTag(1, 1));
                Assert.Equal("Item(Sales)", sheet.GetRange(2, 0).ItemFormula);
                Assert.Equal("Item(Cost)", sheet.GetItemFormula(3, 0));
                // A cell with no item formula reads back as an empty string, not null.
                Assert.Equal("", sheet.GetItemFormula(2, 2));
                Assert.Equal("x", sheet.GetValue(2, 2));
                Assert.Equal("second", sheet.GetNote(2, 2));
                Assert.Equal("t", sheet.GetTag(2, 2));
                Assert.Equal("", sheet.GetValue(60, 0));
                // Columns are zero-based letters: 0 is A, 25 is Z, 26 is AA, so 27 is AB;
                // zero-based row 2 is the third row, giving AB3.
                Assert.Equal("AB3", sheet.GetCellAddress(2, 27));
                Assert.True(sheet.GetRange("A1:B2").RangeHasValue());
                // D1:E9 covers only columns 3 and 4, where nothing was written, so it has no
                // value.
                Assert.False(sheet.GetRange("D1:E9").RangeHasValue());

                // Each Reset clears one kind of content; afterwards the tag and value read null
                // and the note null or empty.
                c3.ResetNote();
                c3.ResetTag();
                c3.ResetValue();
                Assert.True(string.IsNullOrEmpty(sheet.GetNote(2, 2)));
                Assert.Null(sheet.GetTag(2, 2));
                Assert.Null(sheet.GetValue(2, 2));
            });
        }

        [Fact]
        public void ClearRangeDataOnlyKeepsFormats()
        {
            Host.Run((book, sheet) =>
            {
                KDRange block = sheet.GetRange("A1:B2");
                block.Value = 5;
                block.BackColor = Color.Yellow;
                block.Format = new KDNumberFormat { DecimalPlaces = 1 };
                sheet.SetFormula(2, 1, "B2*2");
                sheet.Recalculate();
                // ClearRange takes start row, start column, row count and column count, so (0, 0,
                // 2, 1) is A1:A2 only and B2 keeps its 5; the true flag clears data alone, leaving
                // the yellow back colour and the number format.
                sheet.ClearRange(0, 0, 2, 1, true);
                // ClearFormulas drops the formula in B3 but keeps its last computed value, 10 from
                // B2*2 after the recalculation.
                sheet.ClearFormulas(2, 1, 1, 1);
                Assert.Null(sheet.GetValue(1, 0));
                Assert.Equal(5, sheet.GetValue(1, 1));
                Assert.True(string.IsNullOrEmpty(sheet.GetFormula(2, 1)));
                Assert.Equal(10.0, sheet.GetValue(2, 1));
                Assert.Equal(Color.Yellow, sheet.GetCell(1, 0).BackColor);
                Assert.Equal(KDSEnums.enumXlKDBaseFormatType.Number, sheet.GetCell(1, 0).FormatType);
                // With false the clear takes formats too, so B2's back colour goes back to
                // Color.Empty.
                sheet.ClearSheet(false);
                Assert.True(sheet.IsEmptySheet());
                Assert.Equal(Color.Empty, sheet.GetCell(1, 1).BackColor);
            });
        }

        [Fact]
        public void NotesBecomeItemFormulas()
        {
            Host.Run((book, sheet) =>
            {
                // The prefix is upper case here, yet the item formula comes back as Item(Sales).
                sheet.SetNote(0, 0, "ITEM(Sales)");
                sheet.SetNote(4, 3, "Item(Cost)");
                // A note holding only white space is not converted and stays as a note.
                sheet.SetNote(5, 3, " ");
                // Converted notes are cleared from their cells once they become item formulas.
                sheet.NoteToItemFormula();
                Assert.Equal("Item(Sales)", sheet.GetItemFormula(0, 0));
                Assert.Equal("Item(Cost)", sheet.GetItemFormula(4, 3));
                Assert.Equal("", sheet.GetItemFormula(5, 3));
                Assert.True(string.IsNullOrEmpty(sheet.GetNote(0, 0)));
                Assert.Equal(" ", sheet.GetNote(5, 3));
            });
        }

        [Fact]
        public void ReportFormulaResultsStayClearedOnEverySheet()
        {
            Host.Run((book, sheet) =>
            {
                // The added sheet is the second in the book, reached by index 1.
                book.Sheets.Add();
                KDSWorkSheet second = book.Sheets[1];
                sheet.SetValue(0, 0, 2);
                // A1&"x" joins 2 with a string, giving the text result "2x"; the second sheet's
                // A1*A1 gives the number 16.
                sheet.SetFormula(0, 1, "A1&\"x\"");
                second.SetValue(0, 0, 4);
                second.SetFormula(0, 1, "A1*A1");
                sheet.Recalculate();
                second.Recalculate();
                Assert.Equal("2x", sheet.GetValue(0, 1));
                Assert.Equal(16.0, second.GetValue(0, 1));
                // One call on the book clears formula results on both sheets: a text result
                // becomes an empty string and a numeric one 0, while the formula text stays.
                book.ClearReportFormulaResult();
                Assert.Equal("", sheet.GetValue(0, 1));
                Assert.Equal(0, second.GetValue(0, 1));
                Assert.Equal("A1*A1", second.GetFormula(0, 1));
            });
        }
    }
}
