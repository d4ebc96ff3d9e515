/*
 * Each test seeds a sheet, makes one change through a KDSWorkBook Perform*UndoAction method, and
 * checks the cells before and after Undo and Redo. OnSheet builds the sheet and the selection, the
 * test body writes the starting cells directly, and AssertUndoRedo replays the checks in a fixed
 * order. ForCells builds the "row:column" dictionaries that some actions take. Several actions
 * take no cell arguments, so the block selected through OnSheet or Host.Select decides which cells
 * they touch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using FarPoint.Win.Spread;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// Each KDSWorkBook.Perform*UndoAction change is made, undone (the old state is back) and
    /// redone.
    /// </summary>
    public class UndoActionTests
    {
        /// <summary>
        /// Runs the test on the active sheet of a workbook shown in a form, with rowCount by
        /// columnCount cells selected from (row, column).
        /// </summary>
        private static void OnSheet(int row, int column, int rowCount, int columnCount, Action<KDSWorkBook, KDSWorkSheet> test)
        {
            Host.Run((book, sheet) =>
            {
                // The selection is made before the test body runs, so argument-less actions such
                // as the row delete, fill, merge and paste see it.
                Host.Select(sheet, row, column, rowCount, columnCount);
                test(book, sheet);
            });
        }

        /// <summary>
        /// Asserts the state after the change, after Undo and after Redo.
        /// </summary>
        private static void AssertUndoRedo(KDSWorkBook book, Action changed, Action old)
        {
            // The same changed delegate runs before Undo and after Redo, so a Redo that restores
            // only part of the change fails on the last call. Undo and Redo take no arguments, so
            // the Perform call made just before this must be the step they revert.
            changed();
            book.Undo();
            old();
            book.Redo();
            changed();
        }

        /// <summary>
        /// A "row:column" dictionary giving every cell of the block the same value.
        /// </summary>
        private static Dictionary<string, object> ForCells(int row, int column, int rowCount, int columnCount, object value)
        {
            Dictionary<string, object> cells = new Dictionary<string, object>();
            // For example, ForCells(1, 1, 2, 2, v) yields the keys "1:1", "1:2", "2:1" and "2:2".
            // A zero or negative count yields an empty dictionary.
            for (int i = row; i < row + rowCount; i++)
            {
                for (int j = column; j < column + columnCount; j++)
                {
                    // Keys are not zero-padded, so row 10 and column 3 give "10:3".
                    cells[string.Format("{0}:{1}", i, j)] = value;
                }
            }
            return cells;
        }

        [Fact]
        public void ItemFormulaEdit()
        {
            OnSheet(1, 1, 1, 1, (book, sheet) =>
            {
                // The item formula is written directly, not through an undo action, so Undo must
                // return to "Item(A)" rather than to an empty formula.
                sheet.SetItemFormula(1, 1, "Item(A)");
                book.PerformCellItemFormulaEditUndoAction(1, 1, "Item(B)");
                AssertUndoRedo(book, () => Assert.Equal("Item(B)", sheet.GetItemFormula(1, 1)), () => Assert.Equal("Item(A)", sheet.GetItemFormula(1, 1)));
            });
        }

        [Fact]
        public void FormulaEditor()
        {
            OnSheet(0, 1, 1, 1, (book, sheet) =>
            {
                // A1 holds 2 and the selected target B1 holds 5. The checks only read the formula
                // text "A1*3", and the old state also needs the plain value 5 back once the
                // formula is removed.
                sheet.SetValue(0, 0, 2);
                sheet.SetValue(0, 1, 5);
                book.PerformaFormulaEditorUndoAction(0, 1, "A1*3");
                AssertUndoRedo(book, () => Assert.Equal("A1*3", sheet.GetFormula(0, 1)), () =>
                {
                    Assert.True(string.IsNullOrEmpty(sheet.GetFormula(0, 1)));
                    Assert.Equal(5, Convert.ToInt32(sheet.GetValue(0, 1)));
                });
            });
        }

        [Fact]
        public void FormulaEntryUndoEmptiesACellThatWasEmpty()
        {
            OnSheet(0, 0, 1, 2, (book, sheet) =>
            {
                book.CalculationMode = KDSEnums.CalculationMode.Automatic;
                sheet.SetFormula(0, 0, "1+1");
                Dictionary<string, object> formulas = new Dictionary<string, object>();
                // Each tuple pairs the formula text with its value, 6 for 2*3 and 20 for 4*5. Cell
                // 0:0 already had a formula, but 0:1 had neither a formula nor a value.
                formulas["0:0"] = new Tuple<string, object>("2*3", 6);
                formulas["0:1"] = new Tuple<string, object>("4*5", 20);
                book.PerformCellRangeFormulaUndoAction(formulas, false);
                // After Undo, cell 0:1 must hold no formula and a null value, not the 20 computed
                // under automatic calculation. This test checks only Undo, not Redo.
                book.Undo();
                Assert.Equal("1+1", sheet.GetFormula(0, 0));
                Assert.True(string.IsNullOrEmpty(sheet.GetFormula(0, 1)));
                Assert.Null(sheet.GetValue(0, 1));
            });
        }

        [Fact]
        public void ClearAll()
        {
            OnSheet(0, 0, 1, 1, (book, sheet) =>
            {
                sheet.SetValue(1, 1, "x");
                sheet.SetNote(1, 2, "note");
                // A merged cell the block cuts is not cleared, nor lost by the undo.
                sheet.GetRange(1, 2).RowSpan = 2;
                // The selection from OnSheet is (0,0), away from the cleared cells, so this action
                // works on the range and sheet in its own arguments. The value at (1,1) and the
                // note at (1,2) both go, while the row span of 2 at (1,2) holds in every state.
                book.PerformClearRangeUndoAction(sheet, 1, 1, 1, 1, 1, 2, CellRangeClearType.All);
                AssertUndoRedo(book, () =>
                {
                    Assert.Null(sheet.GetValue(1, 1));
                    Assert.True(string.IsNullOrEmpty(sheet.GetNote(1, 2)));
                    Assert.Equal(2, sheet.GetRange(1, 2).RowSpan);
                }, () =>
                {
                    Assert.Equal("x", sheet.GetValue(1, 1));
                    Assert.Equal("note", sheet.GetNote(1, 2));
                    Assert.Equal(2, sheet.GetRange(1, 2).RowSpan);
                });
            });
        }

        [Fact]
        public void Cut()
        {
            OnSheet(1, 1, 1, 2, (book, sheet) =>
            {
                sheet.SetValue(1, 1, "a");
                sheet.SetItemFormula(1, 2, "Item(A)");
                // The dictionary names only "1:2", yet the value at (1,1) is also cleared, so the
                // cut covers the whole selected 1-by-2 block. The item formula at (1,2) then reads
                // as the empty string the dictionary holds.
                book.PerformCellRangeCutUndoAction(ForCells(1, 2, 1, 1, ""), false);
                AssertUndoRedo(book, () =>
                {
                    Assert.Null(sheet.GetValue(1, 1));
                    Assert.Equal("", sheet.GetItemFormula(1, 2));
                }, () =>
                {
                    Assert.Equal("a", sheet.GetValue(1, 1));
                    Assert.Equal("Item(A)", sheet.GetItemFormula(1, 2));
                });
            });
        }

        [Fact]
        public void InsertShiftsCellsRight()
        {
            OnSheet(0, 0, 1, 1, (book, sheet) =>
            {
                sheet.SetValue(0, 0, "a");
                sheet.SetValue(0, 1, "b");
                // One cell is inserted at (0,0) with the cells shifted right, so "a" moves to
                // (0,1) and "b" moves to (0,2). Undo must pull both back and leave (0,2) empty.
                book.PerformCellRangeInsertUndoAction(0, 0, 0, 0, 0, 1, 1, 1, CellRangeMoveType.MoveToRight);
                AssertUndoRedo(book, () =>
                {
                    Assert.Null(sheet.GetValue(0, 0));
                    Assert.Equal("a", sheet.GetValue(0, 1));
                    Assert.Equal("b", sheet.GetValue(0, 2));
                }, () =>
                {
                    Assert.Equal("a", sheet.GetValue(0, 0));
                    Assert.Equal("b", sheet.GetValue(0, 1));
                    Assert.Null(sheet.GetValue(0, 2));
                });
            });
        }

        [Fact]
        public void DeleteRows()
        {
            OnSheet(1, 0, 2, 1, (book, sheet) =>
            {
                // The row count is read before the change, so the check can expect it to fall by
                // exactly the two selected rows, 1 and 2.
                int rowCount = sheet.RowCount;
                for (int i = 0; i < 4; i++)
                {
                    sheet.SetValue(i, 0, i);
                }
                // The 40-pixel height and the hidden flag belong to rows that get deleted. Undo
                // must restore that row formatting, not only the values 1 and 2.
                sheet.GetRange(1, 0).RowHeight = 40;
                sheet.SetRowVisible(2, 2, false);
                book.PerformRowsDeleteUndoAction();
                AssertUndoRedo(book, () =>
                {
                    Assert.Equal(rowCount - 2, sheet.RowCount);
                    // With rows 1 and 2 gone, the row that held 3 becomes row 1. It keeps its own
                    // default height, and the new row 2 is visible.
                    Assert.Equal(3, Convert.ToInt32(sheet.GetValue(1, 0)));
                    Assert.NotEqual(40, sheet.GetRange(1, 0).RowHeight);
                    Assert.True(sheet.KDSSheet.GetRowVisible(2));
                }, () =>
                {
                    Assert.Equal(rowCount, sheet.RowCount);
                    Assert.Equal(1, Convert.ToInt32(sheet.GetValue(1, 0)));
                    Assert.Equal(2, Convert.ToInt32(sheet.GetValue(2, 0)));
                    Assert.Equal(40, sheet.GetRange(1, 0).RowHeight);
                    Assert.False(sheet.KDSSheet.GetRowVisible(2));
                });
            });
        }

        [Fact]
        public void FillDown()
        {
            OnSheet(0, 0, 3, 1, (book, sheet) =>
            {
                // The selection covers rows 0 to 2 of column 0. Filling down copies the top value
                // "v" over row 1 and over the "w" in row 2, so Undo must put "w" back and leave
                // row 1 empty.
                sheet.SetValue(0, 0, "v");
                sheet.SetValue(2, 0, "w");
                book.PerformFillRangeUndoAction(FillDirection.Down);
                AssertUndoRedo(book, () =>
                {
                    Assert.Equal("v", sheet.GetValue(1, 0));
                    Assert.Equal("v", sheet.GetValue(2, 0));
                }, () =>
                {
                    Assert.Null(sheet.GetValue(1, 0));
                    Assert.Equal("w", sheet.GetValue(2, 0));
                });
            });
        }

        [Fact]
        public void FormatAppliesItsDictionaries()
        {
            OnSheet(1, 1, 2, 2, (book, sheet) =>
            {
                // The old back colour is read before the change, so the test does not depend on
                // the sheet's default colour.
                Color oldBackColor = sheet.GetRange(2, 2).BackColor;
                // Only the pairs whose flag is true carry a dictionary: the alignment pair and the
                // back-colour pair, each covering the block from (1,1) to (2,2). Cell (2,2) is the
                // far corner of that block.
                book.PerformCellRangeFormateUndoAction(true, ForCells(1, 1, 2, 2, KDSEnums.enuHAlign.H_CENTER), false, null, false, false, false, null, false, null, false, null, true, ForCells(1, 1, 2, 2, Color.Yellow), false);
                AssertUndoRedo(book, () =>
                {
                    Assert.Equal(Color.Yellow, sheet.GetRange(2, 2).BackColor);
                    Assert.Equal(KDSEnums.enuHAlign.Center, sheet.GetRange(2, 2).HorizontalAlignment);
                }, () =>
                {
                    Assert.Equal(oldBackColor, sheet.GetRange(2, 2).BackColor);
                    Assert.Equal(KDSEnums.enuHAlign.General, sheet.GetRange(2, 2).HorizontalAlignment);
                });
            });
        }

        [Fact]
        public void Merge()
        {
            OnSheet(0, 0, 2, 2, (book, sheet) =>
            {
                sheet.SetValue(0, 0, "x");
                // The selected 2-by-2 block merges into its top-left cell, so (0,0) spans two rows
                // and two columns. After Undo it spans one of each.
                book.PerformCellRangeMergeUndoAction(book, true);
                AssertUndoRedo(book, () =>
                {
                    Assert.Equal(2, sheet.GetRange(0, 0).RowSpan);
                    Assert.Equal(2, sheet.GetRange(0, 0).ColumnSpan);
                }, () =>
                {
                    Assert.Equal(1, sheet.GetRange(0, 0).RowSpan);
                    Assert.Equal(1, sheet.GetRange(0, 0).ColumnSpan);
                });
            });
        }

        [Fact]
        public void PasteFormulasValuesAndFormats()
        {
            OnSheet(4, 1, 1, 1, (book, sheet) =>
            {
                sheet.SetValue(4, 1, 12);
                sheet.GetRange(4, 1).BackColor = Color.Yellow;
                // The copy must succeed, so a later failure cannot come from an empty clipboard.
                // It holds the value 12 and the yellow fill of (4,1).
                Assert.True(sheet.Copy());
                // Moving the selection to (4,4) makes that cell the paste target. Before the paste
                // it has no value and no yellow fill.
                Host.Select(sheet, 4, 4, 1, 1);
                book.PerofrmFormulasValueAndFormatsUndoAction(false);
                AssertUndoRedo(book, () =>
                {
                    Assert.Equal(12, Convert.ToInt32(sheet.GetValue(4, 4)));
                    Assert.Equal(Color.Yellow, sheet.GetRange(4, 4).BackColor);
                }, () =>
                {
                    Assert.Null(sheet.GetValue(4, 4));
                    Assert.NotEqual(Color.Yellow, sheet.GetRange(4, 4).BackColor);
                });
                // Formulas and formats, with the item formulas of the cells pasted to.
                book.PerformPasteIncludeItemFormulaUndoAction(ForCells(4, 6, 1, 1, "Item(A)"), KDSEnums.enuPasteType.FormulasAndNumberFormats, false);
                // The selection is still (4,4), yet the checks fall on (4,6), the cell named in
                // the dictionary key. Only the redone result is checked here, not an Undo.
                Assert.Equal(Color.Yellow, sheet.GetRange(4, 6).BackColor);
                Assert.Equal("Item(A)", sheet.GetItemFormula(4, 6));
            });
        }
    }
}
