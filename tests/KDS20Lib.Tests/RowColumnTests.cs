/*
 * Checks row and column edits on a sheet. Inserting and deleting shift the stored values, adding
 * appends at the end, and removing past the last row takes only what exists. Hiding and resizing
 * through the workbook's undo actions are reversed by Undo. Further tests cover SortRange ordering
 * a block, freezing panes, and zoom with its effect on the viewport.
 */
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// Rows, columns and the view of a sheet in a workbook shown in a form.
    /// </summary>
    public class RowColumnTests
    {
        [Fact]
        public void InsertAndDeleteMoveTheData()
        {
            Host.Run((book, sheet) =>
            {
                // The starting counts are read first so the later asserts can be relative to them.
                int rows = sheet.RowCount, columns = sheet.ColumnCount;
                sheet.SetValue(1, 1, "b2");
                sheet.SetValue(2, 2, "c3");
                // Two rows go in above row 1 and a column goes in before column 0. So "b2" moves
                // from (1,1) to (3,2), and "c3" moves from (2,2) to (4,3).
                sheet.InsertRows(1, 2);
                sheet.Columns.Insert(0);
                Assert.Equal("b2", sheet.GetValue(3, 2));
                Assert.Equal("c3", sheet.GetValue(4, 3));
                Assert.Equal(rows + 2, sheet.Rows.Count);
                Assert.Equal(columns + 1, sheet.Columns.Count);
                Assert.Equal(4, sheet.Rows[4].Index);
                // ValidRowCount is 5 because the last filled row is now index 4.
                Assert.Equal(5, sheet.ValidRowCount);
                // Deleting the same two rows and the first column puts both values back.
                sheet.DeleteRow(1, 2);
                sheet.Columns.Remove(0);
                Assert.Equal("b2", sheet.GetValue(1, 1));
                Assert.Equal("c3", sheet.GetValue(2, 2));
                Assert.Equal(rows, sheet.Rows.Count);
                Assert.Equal(columns, sheet.Columns.Count);
                sheet.Rows.Add(3);
                Assert.Equal(rows + 3, sheet.RowCount);
                // Added columns go after the last one.
                sheet.SetValue(0, columns - 1, "end");
                // Add() appends one column and Add(2) appends two more, both after "end", which
                // stays in its column.
                sheet.Columns.Add();
                Assert.Equal("end", sheet.GetValue(0, columns - 1));
                sheet.Columns.Add(2);
                Assert.Equal("end", sheet.GetValue(0, columns - 1));
                Assert.Equal(columns + 3, sheet.ColumnCount);
                sheet.SetValue(rows - 1, 0, "last");
                // More rows than the sheet has left: only the rest of the sheet goes.
                sheet.RemoveRows(rows - 2, 10);
                Assert.Equal(rows - 2, sheet.Rows.Count);
                Assert.Equal("", sheet.GetValue(rows - 1, 0));
                Assert.Equal("c3", sheet.GetValue(2, 2));
            });
        }

        [Fact]
        public void HideAndResizeAreUndone()
        {
            Host.Run((book, sheet) =>
            {
                // The selection spans rows 2 and 3 and columns 1 to 3; the row heights and column
                // widths set below apply to it.
                Host.Select(sheet, 2, 1, 2, 3);
                float height = sheet.GetRange(2, 1).RowHeight, width = sheet.GetRange(2, 1).ColumnWidth;
                book.PerformRowVisibleUndoAction(2, 3, false);
                book.PerformColumnVisibleUndoAction(1, 3, false);
                sheet.SetRowHeight(40);
                sheet.SetColumnWidth(90);
                Assert.Equal(40, sheet.GetRange(3, 1).RowHeight);
                Assert.Equal(90, sheet.GetRange(2, 3).ColumnWidth);
                Assert.False(sheet.KDSSheet.GetRowVisible(3));
                Assert.False(sheet.KDSSheet.GetColumnVisible(1));
                // Each call above is one undo step, undone in reverse. Two Undo calls restore the
                // sizes, and two more show row 3 and column 1 again.
                book.Undo();
                book.Undo();
                Assert.Equal(height, sheet.GetRange(3, 1).RowHeight);
                Assert.Equal(width, sheet.GetRange(2, 3).ColumnWidth);
                book.Undo();
                book.Undo();
                Assert.True(sheet.KDSSheet.GetRowVisible(3));
                Assert.True(sheet.KDSSheet.GetColumnVisible(1));
                sheet.SetRowVisible(5, 6, false);
                Assert.False(sheet.KDSSheet.GetRowVisible(6));
            });
        }

        [Fact]
        public void SortRangeOrdersTheBlockOnly()
        {
            Host.Run((book, sheet) =>
            {
                object[] values = { 3.0, "b", 1.0, null, 2.0 };
                for (int i = 0; i < values.Length; i++)
                {
                    sheet.SetValue(i + 1, 1, values[i]);
                    sheet.SetValue(i + 1, 2, i);
                }
                sheet.SetValue(0, 1, 9.0);
                // Sorting B2:C6 ascending on column B moves whole rows: numbers first, then text,
                // then the empty cell. Column C shows each row's old index, and B1 and C1 above
                // the block stay put.
                Assert.True(sheet.SortRange(1, 1, 5, 2, true, true));
                Assert.Equal(new object[] { 9.0, 1.0, 2.0, 3.0, "b", null }, Column(sheet, 1));
                Assert.Equal(new object[] { null, 2, 4, 0, 1, 3 }, Column(sheet, 2));
                // Descending puts the text first and the numbers from 3 down, and the empty cell
                // stays last.
                sheet.SortRange(1, 1, 5, 2, true, false);
                Assert.Equal(new object[] { 9.0, "b", 3.0, 2.0, 1.0, null }, Column(sheet, 1));
            });
        }

        /// <summary>
        /// Reads rows 0 to 5 of one column, so the row above the sorted block is checked too.
        /// </summary>
        private static object[] Column(KDSWorkSheet sheet, int column)
        {
            object[] values = new object[6];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = sheet.GetValue(i, column);
            }
            return values;
        }

        [Fact]
        public void FreezeThenUnfreeze()
        {
            Host.Run((book, sheet) =>
            {
                Assert.False(book.HasFreezed());
                book.FreezeFirstRow();
                Assert.True(book.HasFreezed());
                Assert.Equal(1, sheet.FrozenRowCount);
                Assert.Equal(0, sheet.FrozenColumnCount);
                Host.Select(sheet, 3, 2, 1, 1);
                // With the selection at row 3, column 2, the split freezes the three rows and two
                // columns before it.
                book.FreezeSplitWindow();
                Assert.Equal(3, sheet.FrozenRowCount);
                Assert.Equal(2, sheet.FrozenColumnCount);
                book.UnFreeze();
                Assert.False(book.HasFreezed());
            });
        }

        [Fact]
        public void FrozenRowsAndColumnsTakeTheirRoomInTheViewport()
        {
            Host.Run((book, sheet) =>
            {
                int bottom = book.GetViewportBottomRow(0, 0), right = book.GetViewportRightColumn(0, 0);
                Host.Select(sheet, 3, 2, 1, 1);
                book.FreezeSplitWindow();
                // Freezing does not move the bottom row or the right column of viewport (0, 0).
                Assert.Equal(bottom, book.GetViewportBottomRow(0, 0));
                Assert.Equal(right, book.GetViewportRightColumn(0, 0));
            });
        }

        [Fact]
        public void ZoomIsUndone()
        {
            Host.Run((book, sheet) =>
            {
                int bottom = book.GetViewportBottomRow(0, 0);
                // At zoom 2 fewer rows fit, so the bottom row index drops. Undo restores zoom 1
                // and the original bottom row.
                book.PerformZoomUndoAction(2f);
                Assert.Equal(2f, sheet.KDSSheet.ZoomFactor);
                Assert.True(book.GetViewportBottomRow(0, 0) < bottom);
                book.Undo();
                Assert.Equal(1f, sheet.KDSSheet.ZoomFactor);
                Assert.Equal(bottom, book.GetViewportBottomRow(0, 0));
            });
        }
    }
}
