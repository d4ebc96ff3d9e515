/*
 * Checks the sheet collection. A new book has one 50 by 50 "Sheet1", and CopySheet gives a copy
 * with its own cells. Sheets are added, inserted, found by name ignoring case or by FSheetID,
 * moved, renamed, hidden, removed and cleared, with the insert and delete events in order. The
 * second test gives a sheet a name taken by another sheet up to case.
 */
using System.Collections.Generic;
using System.Drawing;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    public class SheetTests
    {
        [Fact]
        public void SheetsAreAddedFoundMovedRenamedAndRemoved()
        {
            Host.Run((book, sheet) =>
            {
                Assert.Equal(new object[] { 1, "Sheet1", 50, 50 }, new object[] { book.Sheets.Count, sheet.Name, sheet.RowCount, sheet.ColumnCount });
                sheet.SetValue(0, 0, "kept");
                // Changing the copy's A1 leaves the original's A1 as it was.
                KDSWorkSheet copy = sheet.CopySheet();
                Assert.Equal("kept", copy.GetText(0, 0));
                copy.SetValue(0, 0, "changed");
                Assert.Equal(new[] { "kept", "changed" }, new[] { sheet.GetText(0, 0), copy.GetText(0, 0) });
                var events = new List<string>();
                book.SheetInsertedHandler += (s, e) => events.Add("inserted " + e.SheetName + " " + e.SheetIndex);
                book.SheetInsertingHandler += (s, e) => events.Add("inserting " + e.SheetIndex);
                book.SheetDeletingHandler += (s, e) => events.Add("deleting " + e.SheetName);
                book.SheetDeletedHandler += (s, e) => events.Add("deleted " + e.SheetName + " " + e.SheetIndex);
                // Add puts Sheet2 at index 1. InsertEmptySheet puts Sheet3 first and makes it
                // active, while its insert events report index 2.
                book.Sheets.Add();
                book.InsertEmptySheet();
                Assert.Equal(new[] { "Sheet3", "Sheet1", "Sheet2" }, new[] { book.Sheets[0].Name, book.Sheets[1].Name, book.Sheets[2].Name });
                Assert.Equal("Sheet3", book.ActiveSheet.Name);
                // Lookup by name ignores case, and lookup by FSheetID finds the same sheet.
                Assert.Same(book.Sheets[2], book.Sheets["SHEET2"]);
                Assert.Same(book.Sheets[2], book.Sheets[book.Sheets[2].FSheetID]);
                // Move puts Sheet2 before Sheet3, so Sheet1 is last at index 2 when removed, which
                // the deleted event reports.
                book.Sheets.Move("Sheet2", "Sheet3");
                book.Sheets.RenameSheet("Sheet3", "Totals");
                book.SetSheetTabBackColor(1, Color.Red);
                book.Sheets["Sheet2"].Visible = false;
                book.Sheets.Remove("Sheet1");
                Assert.Equal(new[] { "Sheet2", "Totals" }, new[] { book.Sheets[0].Name, book.Sheets[1].Name });
                // Sheet2 is hidden, so only Totals counts as visible.
                Assert.Equal(1, book.Sheets.VisibleCount);
                Assert.Equal(new[] { "inserting 1", "inserted Sheet2 1", "inserting 2", "inserted Sheet3 2", "deleting Sheet1", "deleted Sheet1 2" }, events);
                book.DisplayWorkbookTabs = false;
                book.ClearSheets();
                Assert.Equal(0, book.Sheets.Count);
            });
        }

        [Fact]
        public void GridRenameToATakenNameKeepsBothSheets()
        {
            Host.Run((book, sheet) =>
            {
                book.Sheets.Add();
                // Both sheets stay, and "Sheet1" still finds the first one.
                book.Sheets[1].Name = "SHEET1";
                Assert.Equal(2, book.Sheets.Count);
                Assert.Same(sheet, book.Sheets["Sheet1"]);
                book.Sheets[1].Name = "Totals";
                Assert.Equal("Totals", book.Sheets["totals"].Name);
            });
        }
    }
}
