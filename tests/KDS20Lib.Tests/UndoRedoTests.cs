/*
 * Records a run of edits made through the selection: a cut, a paste, a clear, a row insert and a
 * column delete. It then undoes them one at a time and redoes them. After each step it checks five
 * cells against a table of expected states, along with the pending action names. The second test
 * subclasses KDSWorkBook to log ReNameSheetByKds calls, checking the old and new name reported by
 * a rename, its Undo and its Redo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// A run of changes made as a host makes them, undone one by one and redone, with the names
    /// of the pending actions.
    /// </summary>
    public class UndoRedoTests
    {
        [Fact]
        public void CutPasteClearInsertAndDeleteAreUndoneAndRedoneInTurn()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(0, 0, "a");
                sheet.SetValue(0, 1, "b");
                sheet.SetValue(4, 0, "e");
                int rows = sheet.RowCount, columns = sheet.ColumnCount;
                // A clear outside the sheet does nothing and leaves nothing to undo.
                book.PerformClearRangeUndoAction(sheet, 0, 0, rows, 0, 2, 1, CellRangeClearType.Data);
                Assert.False(book.CanUndo);
                Assert.Equal("", book.GetPendingUndoActionName());

                Host.Select(sheet, 0, 0, 1, 2);
                // The cut of A1:B1 empties both cells, and the paste at C3 puts "a" and "b" in C3
                // and D3.
                Assert.True(sheet.Cut(false));
                Assert.Equal("Cut", book.GetPendingUndoActionName());
                Host.Select(sheet, 2, 2, 1, 1);
                sheet.Paste(KDSEnums.enuPasteType.PasteFormatAndFormula, false);
                Host.Select(sheet, 2, 3, 1, 1);
                // Clearing the data in D3 removes "b".
                book.PerformClearRangeUndoAction(sheet, 2, 3, 2, 3, 1, 1, CellRangeClearType.Data);
                Assert.Equal("Cell Range Clear Data", book.GetPendingUndoActionName());
                Host.Select(sheet, 1, 0, 2, 1);
                // Two rows go in at row 1, so C3 moves to row 4 and "e" moves to row 6.
                book.PerformRowsInsertUndoAction();
                Assert.Equal("Insert Rows", book.GetPendingUndoActionName());
                Host.Select(sheet, 0, 0, 1, 1);
                // Deleting column A shifts the rest left and takes "e" with it.
                book.PerformColumnsDeleteUndoAction();
                // states[i] is the sheet after i changes, read through Cells at positions that
                // follow the shifts. From states[4] on, the rows are offset by two, and in
                // states[5] the columns are also offset by one.
                Action[] states =
                {
                    () => Assert.Equal(new object[] { "a", "b", null, null, "e" }, Cells(sheet, 0, 0, 0, 1, 2, 2, 2, 3, 4, 0)),
                    () => Assert.Equal(new object[] { null, null, null, null, "e" }, Cells(sheet, 0, 0, 0, 1, 2, 2, 2, 3, 4, 0)),
                    () => Assert.Equal(new object[] { null, null, "a", "b", "e" }, Cells(sheet, 0, 0, 0, 1, 2, 2, 2, 3, 4, 0)),
                    () => Assert.Equal(new object[] { null, null, "a", null, "e" }, Cells(sheet, 0, 0, 0, 1, 2, 2, 2, 3, 4, 0)),
                    () => Assert.Equal(new object[] { null, null, "a", null, "e" }, Cells(sheet, 0, 0, 0, 1, 4, 2, 4, 3, 6, 0)),
                    () => Assert.Equal(new object[] { null, null, "a", null, null }, Cells(sheet, 0, 0, 0, 1, 4, 1, 4, 2, 6, 0)),
                };
                states[5]();
                Assert.Equal(rows + 2, sheet.RowCount);
                Assert.Equal(columns - 1, sheet.ColumnCount);
                // Undo walks back from state 4 to state 0, then Redo moves forward from 1 to 5,
                // checking each state on the way.
                for (int i = 4; i >= 0; i--)
                {
                    Assert.True(book.CanUndo);
                    book.Undo();
                    states[i]();
                }
                Assert.False(book.CanUndo);
                Assert.Equal(rows, sheet.RowCount);
                Assert.Equal(columns, sheet.ColumnCount);
                Assert.Equal("Cut", book.GetPendingRedoActionName());
                for (int i = 1; i <= 5; i++)
                {
                    Assert.True(book.CanRedo);
                    book.Redo();
                    states[i]();
                }
                Assert.False(book.CanRedo);
            });
        }

        /// <summary>
        /// A host that is told each sheet rename, old name and new.
        /// </summary>
        private class RenameLogBook : KDSWorkBook
        {
            public readonly List<string> Renames = new List<string>();

            /// <summary>
            /// Logs each rename as "old&gt;new" and returns true.
            /// </summary>
            public override bool ReNameSheetByKds(string sOldSheetName, string sNewSheetName)
            {
                Renames.Add(sOldSheetName + ">" + sNewSheetName);
                return true;
            }
        }

        [Fact]
        public void SheetRenameUndoAndRedoTellTheHostTheNameTheyReplace()
        {
            using (Form form = new Form())
            {
                RenameLogBook book = new RenameLogBook();
                form.Controls.Add(book);
                // The active sheet is renamed from Sheet1 to Cash. Undo reports the name going
                // back to Sheet1, and Redo reports Sheet1 to Cash again.
                book.PerformSheetRenameUndoAction("Cash");
                book.Undo();
                book.Redo();
                Assert.Equal(new[] { "Sheet1>Cash", "Cash>Sheet1", "Sheet1>Cash" }, book.Renames);
            }
        }

        /// <summary>
        /// Reads flat (row, column) pairs, so Cells(sheet, 0, 0, 0, 1) returns the values of A1 and
        /// B1. A trailing odd number is ignored.
        /// </summary>
        private static object[] Cells(KDSWorkSheet sheet, params int[] cells)
        {
            object[] values = new object[cells.Length / 2];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = sheet.GetValue(cells[2 * i], cells[2 * i + 1]);
            }
            return values;
        }
    }
}
