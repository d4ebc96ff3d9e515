/*
 * Drives the sheet's clipboard and fill operations (copy, cut and paste by paste type, FillRange
 * in each direction, drag-and-fill series, and CopyRange and MoveRange) and checks what each
 * carries across. Most tests first set a selection with Host.Select, since Copy, Cut, Paste and
 * FillRange act on it. The Cell helper flattens a cell's value, formula, back colour and item
 * formula into one string, so a single assertion can compare every part at once. Drag builds the
 * drag-fill arguments that DragAndFill expects from the grid's own event.
 */
using System.Collections.Generic;
using System.Drawing;
using FarPoint.Win.Spread;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Kingdee.BOS.WinForm.KDS20Lib.EventArgs;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// Copy, cut and paste, filling and moving blocks on a sheet of a workbook shown in a form.
    /// </summary>
    public class ClipboardFillTests
    {
        /// <summary>
        /// What a cell holds: value, formula, back colour and item formula.
        /// </summary>
        private static string Cell(KDSWorkSheet sheet, int row, int column)
        {
            KDRange cell = sheet.GetRange(row, column);
            // Parts are joined in the order value|formula|colour|item formula; an empty colour
            // gives an empty part, so a blank cell reads "|||".
            return string.Format("{0}|{1}|{2}|{3}", cell.Value, cell.Formula, cell.BackColor.IsEmpty ? "" : cell.BackColor.Name, sheet.GetItemFormula(row, column));
        }

        [Fact]
        public void CopyThenPasteEachType()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(0, 0, 5.0);
                sheet.GetRange(0, 0).BackColor = Color.Yellow;
                sheet.SetItemFormula(0, 0, "Item(A)");
                sheet.SetFormula(0, 1, "A1*2");
                sheet.Recalculate();
                // Selects A1:B1, one row and two columns, so the copy holds A1 with its colour and
                // item formula and B1 with its formula.
                Host.Select(sheet, 0, 0, 1, 2);
                Assert.True(sheet.Copy());
                // Each entry pairs a paste type with columns A and B of its target row, joined by
                // a space. For example, PasteValue gives "5||| 10|||": the formula's result 10
                // comes across as a plain value. PasteFormat brings only the yellow back colour,
                // and only All brings the item formula.
                var expected = new Dictionary<KDSEnums.enuPasteType, string>
                {
                    { KDSEnums.enuPasteType.PasteValue, "5||| 10|||" },
                    { KDSEnums.enuPasteType.PasteFormula, "5||| 10|A1*2||" },
                    { KDSEnums.enuPasteType.PasteFormat, "||Yellow| |||" },
                    { KDSEnums.enuPasteType.FormatBrush, "5||Yellow| 10|||" },
                    { KDSEnums.enuPasteType.PasteFormatAndFormula, "5||Yellow| 10|A1*2||" },
                    { KDSEnums.enuPasteType.PasteAll, "5||Yellow| 10|A1*2||" },
                    { KDSEnums.enuPasteType.All, "5||Yellow|Item(A) 10|A1*2||" },
                };
                // Each paste type goes to its own row from row 2 down, so earlier pastes cannot
                // mask later ones.
                int row = 2;
                foreach (var pair in expected)
                {
                    Host.Select(sheet, row, 0, 1, 1);
                    // Pasting the two-cell copy into a one-cell selection still fills both
                    // columns, and the formula arrives as the same text, A1*2.
                    Assert.True(sheet.GetRange(row, 0).PasteSpecail(pair.Key, false));
                    Assert.Equal(pair.Value, Cell(sheet, row, 0) + " " + Cell(sheet, row, 1));
                    row++;
                }
            });
        }

        [Fact]
        public void CutThenPasteMovesItemFormulas()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(0, 0, "x");
                sheet.SetItemFormula(0, 0, "Item(A)");
                sheet.SetItemFormula(1, 0, "Item(B)");
                sheet.SetFormula(1, 0, "1+1");
                Host.Select(sheet, 0, 0, 2, 1);
                // Cut records the cut block, two rows by one column from A1, as the book's
                // item-formula source and removes the item formula from A1 at once.
                Assert.True(sheet.Cut(false));
                Assert.True(book.ItemFormulaSourceRange.Equals(0, 0, 2, 1));
                Assert.Equal("", sheet.GetItemFormula(0, 0));
                // Pasting at C3 places the two-row block in C3:C4, with both item formulas.
                Host.Select(sheet, 2, 2, 1, 1);
                sheet.Paste(KDSEnums.enuPasteType.All, false);
                Assert.Equal("x", sheet.GetValue(2, 2));
                Assert.Equal("Item(A)", sheet.GetItemFormula(2, 2));
                Assert.Equal("Item(B)", sheet.GetItemFormula(3, 2));
                // Keys are zero-based "row:column", so "5:3" is D6 and "6:3" is D7; the assertions
                // show the cut block pasted there with these item formulas instead of its own.
                book.DctItemFormula = new Dictionary<string, object> { { "5:3", "Item(C)" }, { "6:3", "Item(D)" } };
                book.PerformPasteIncludeItemFormulaUndoAction(book.DctItemFormula, KDSEnums.enuPasteType.All, false);
                Assert.Equal("x", sheet.GetValue(5, 3));
                Assert.Equal("Item(C)", sheet.GetItemFormula(5, 3));
                Assert.Equal("Item(D)", sheet.GetItemFormula(6, 3));
                // Its formulas step then values step leave the formulas in place.
                Assert.Equal("1+1", sheet.GetFormula(6, 3));
            });
        }

        [Fact]
        public void FillRangeInFourDirections()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(0, 0, "top");
                sheet.SetValue(2, 1, "bottom");
                sheet.SetValue(4, 0, "left");
                sheet.SetValue(5, 2, "right");
                // Host.Select takes start row, start column, row count and column count; A1:A3
                // filled down copies "top" from A1 into A2 and A3.
                Host.Select(sheet, 0, 0, 3, 1);
                sheet.FillRange("Down");
                Host.Select(sheet, 0, 1, 3, 1);
                // Up copies the bottom cell, B3, into B1 and B2; Right and Left likewise copy A5
                // and C6 across their rows.
                sheet.FillRange("Up");
                Host.Select(sheet, 4, 0, 1, 3);
                sheet.FillRange("Right");
                Host.Select(sheet, 5, 0, 1, 3);
                sheet.FillRange("Left");
                sheet.FillRange("Across");
                Assert.Equal(new object[] { "top", "top", "bottom", "bottom" }, new[] { sheet.GetValue(2, 0), sheet.GetValue(1, 0), sheet.GetValue(0, 1), sheet.GetValue(1, 1) });
                Assert.Equal(new object[] { "left", "left", "right", "right" }, new[] { sheet.GetValue(4, 1), sheet.GetValue(4, 2), sheet.GetValue(5, 0), sheet.GetValue(5, 1) });
            });
        }

        private static KDDragFillBlockCompletedEventArgs Drag(FillDirection direction, int row, int column, int row2, int column2, int count)
        {
            // Wraps the grid's own completed-drag arguments so the tests can feed DragAndFill what
            // a mouse drag would raise.
            return new KDDragFillBlockCompletedEventArgs(new DragFillBlockCompletedEventArgs
            {
                Direction = direction,
                RowBegin = row,
                ColumnBegin = column,
                RowEnd = row2,
                ColumnEnd = column2,
                NumberToCopy = count
            });
        }

        [Fact]
        public void DragAndFillCopiesFormatsAndFillsASeries()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(0, 0, 5);
                sheet.SetValue(1, 0, 7);
                sheet.SetValue(0, 1, "text");
                // Down from A1:B2 with two copies: column A's 5 and 7 step by 2, giving 9 and 11
                // as decimals in A3 and A4, while column B, with text above a blank, leaves B3
                // empty.
                sheet.DragAndFill(Drag(FillDirection.Down, 0, 0, 1, 1, 2), false);
                Assert.Equal(new object[] { 9m, 11m, null }, new[] { sheet.GetValue(2, 0), sheet.GetValue(3, 0), sheet.GetValue(2, 1) });
                sheet.SetValue(10, 3, 10);
                sheet.GetRange(10, 3).BackColor = Color.Pink;
                Host.Select(sheet, 8, 3, 2, 1);
                // Filling up from a single 10 counts down by one per row, giving 9 in D10 and 8 in
                // D9, and the pink back colour is copied along with the series.
                sheet.DragAndFill(Drag(FillDirection.Up, 10, 3, 10, 3, 2), false);
                Assert.Equal(new object[] { 9m, 8m }, new[] { sheet.GetValue(9, 3), sheet.GetValue(8, 3) });
                Assert.Equal(Color.Pink, sheet.GetRange(8, 3).BackColor);
                sheet.SetValue(0, 6, 3);
                // A single 3 filled right twice gives 4 and 5 in columns 7 and 8; filled left
                // once, it gives 2 in column 5.
                sheet.DragAndFill(Drag(FillDirection.Right, 0, 6, 0, 6, 2), false);
                sheet.DragAndFill(Drag(FillDirection.Left, 0, 6, 0, 6, 1), false);
                Assert.Equal(new object[] { 2m, 4m, 5m }, new[] { sheet.GetValue(0, 5), sheet.GetValue(0, 7), sheet.GetValue(0, 8) });
            });
        }

        [Fact]
        public void MoveRangeAndCopyRange()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(0, 0, "a");
                sheet.SetNote(0, 1, "n");
                sheet.GetRange(0, 0).BackColor = Color.Green;
                // CopyRange with the last flag true brings only A1's value to A4; the green colour
                // and B1's note stay behind, as the first two assertions show.
                sheet.CopyRange(0, 0, 3, 0, 1, 2, true);
                // MoveRange with false carries value, colour and note to F6:G6 and leaves A1
                // empty.
                sheet.MoveRange(0, 0, 5, 5, 1, 2, false);
                Assert.Equal("a|||", Cell(sheet, 3, 0));
                Assert.Equal("", sheet.GetNote(3, 1));
                Assert.Equal("a||Green|", Cell(sheet, 5, 5));
                Assert.Equal("n", sheet.GetNote(5, 6));
                Assert.Equal("|||", Cell(sheet, 0, 0));
            });
        }
    }
}
