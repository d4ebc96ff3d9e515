/*
 * Exercises the workbook's search and replace over cell text, notes, item formulas and formulas.
 * OnBook builds the same two-sheet book for every test, so each starts from known content. Find
 * wraps the long Search overload, starts before the first cell of the first sheet and folds the
 * reported sheet, row and column into one string. The replace tests check counts and which sheets
 * a replace reaches. They also check that Undo and Redo restore or reapply replacements made as
 * undo actions.
 */
using System;
using Kingdee.BOS.WinForm.KDS20Lib;
using Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// Finding and replacing text, notes, tags and formulas in a two-sheet workbook shown in a form.
    /// </summary>
    public class FindReplaceTests
    {
        /// <summary>
        /// Sheet1 holds "apple" in A1, "Apple pie" in C3 and a note in B2; Data (the second
        /// sheet) holds "pineapple" in B4, a tag in D1 and a formula in A2.
        /// </summary>
        private static void OnBook(Action<KDSWorkBook, KDSWorkSheet, KDSWorkSheet> test)
        {
            Host.Run((book, first) =>
            {
                // Adds a sheet named Data after the first one; the Find results report it as sheet
                // index 1.
                book.Sheets.Add(null, null, first, 1, null, "Data");
                KDSWorkSheet data = book.Sheets["Data"];
                first.SetValue(0, 0, "apple");
                first.SetValue(2, 2, "Apple pie");
                first.SetNote(1, 1, "green APPLE");
                data.SetValue(3, 1, "pineapple");
                data.SetItemFormula(0, 3, "Item(apple)");
                data.SetFormula(1, 0, "SUM(B1:B3)");
                test(book, first, data);
            });
        }

        /// <summary>
        /// Searches every sheet from the first cell: "sheet:row:column=found text", or "" when nothing matches.
        /// </summary>
        private static string Find(KDSWorkBook book, string text, bool caseSensitive, bool exact, bool wildcards, bool notes, bool tags, bool formulas)
        {
            int sheet = -1, row = -1, column = -1;
            // Start sheet, row and column of -1 begin before the first cell; the ref parameters
            // receive where the match was found.
            string found = book.Search(-1, -1, text, caseSensitive, exact, false, wildcards, true, notes, tags, formulas, 0, 0, false, ref sheet, ref row, ref column);
            return found == "" ? "" : string.Format("{0}:{1}:{2}={3}", sheet, row, column, found);
        }

        [Fact]
        public void SearchAcrossSheetsAndWithinOne()
        {
            OnBook((book, first, data) =>
            {
                // Case-insensitive and not exact, "APPLE" matches A1 first, because the scan
                // starts at the top left of sheet 0.
                Assert.Equal("0:0:0=apple", Find(book, "APPLE", false, false, false, false, false, false));
                // Case-sensitive "Apple" skips A1's lower-case "apple" and stops at C3.
                Assert.Equal("0:2:2=Apple pie", Find(book, "Apple", true, false, false, false, false, false));
                // With exact and wildcards on, "pine*" must cover the whole text, so only Data's
                // B4 matches; without wildcards, an exact "pine" finds nothing.
                Assert.Equal("1:3:1=pineapple", Find(book, "pine*", false, true, true, false, false, false));
                Assert.Equal("", Find(book, "pine", false, true, false, false, false, false));
                Assert.Equal("0:1:1=green APPLE", Find(book, "GREEN", false, false, false, true, false, false));
                // With the tags flag on, the item formula set on Data's D1 is searched, and "?"
                // matches the single letter a.
                Assert.Equal("1:0:3=Item(apple)", Find(book, "item(?pple)", false, true, true, false, true, false));
                Assert.Equal("1:1:0=SUM(B1:B3)", Find(book, "b1:b3", false, false, false, false, false, true));
                // A blank text finds nothing.
                Assert.Equal("", Find(book, " ", false, false, false, true, true, true));
                int row = -1, column = -1;
                // This overload searches only sheet 0, starting at row 1, column 0, so A1 is
                // passed over and C3 is the first match.
                Assert.Equal("Apple pie", book.Search(0, "apple", false, false, false, false, true, false, false, false, 1, 0, -1, -1, false, ref row, ref column));
                Assert.Equal(2, row);
                Assert.Equal(2, column);
                // Data's pineapple lies on another sheet, so a search limited to sheet 0 returns
                // "" and sets row back to -1.
                Assert.Equal("", book.Search(0, "pineapple", false, false, false, false, true, false, false, false, 0, 0, -1, -1, false, ref row, ref column));
                Assert.Equal(-1, row);
            });
        }

        [Fact]
        public void ReplaceOneCellAndUndo()
        {
            OnBook((book, first, data) =>
            {
                // DoReplace changes only the named cell, C3, matching case-insensitively, which
                // gives "Pear pie".
                book.DoReplace(2, 2, "APPLE", "Pear", KDSReplaceType.Text, false);
                Assert.Equal("Pear pie", first.GetText(2, 2));
                // A case-sensitive "GREEN" is not in the note "green APPLE", so the note is
                // unchanged.
                book.PerformReplaceUndoAction(0, 1, 1, "GREEN", "red", KDSReplaceType.Note, true);
                Assert.Equal("green APPLE", first.GetNote(1, 1));
                // This replace is recorded as an undo action, which the following Undo reverts.
                book.PerformReplaceUndoAction(0, 1, 1, "APPLE", "plum", KDSReplaceType.Note, true);
                Assert.Equal("green plum", first.GetNote(1, 1));
                book.Undo();
                Assert.Equal("green APPLE", first.GetNote(1, 1));
                // Redone from another sheet, it replaces on its own sheet again.
                book.ActiveSheet = data;
                book.Redo();
                Assert.Equal("green plum", first.GetNote(1, 1));
            });
        }

        [Fact]
        public void ReplaceAllBySheetAndByWorkbookIsUndone()
        {
            OnBook((book, first, data) =>
            {
                first.SetValue(4, 0, "apple apple");
                // The leading true keeps the replace on the active sheet: apple, Apple pie and
                // both words of "apple apple" make 4, while Data's pineapple is left alone.
                Assert.Equal(4, book.ReplaceAll(true, "apple", "kiwi", false, false, false, false, true, false, false, false, 0, 0, -1, -1, -1, -1, KDSReplaceType.Text));
                Assert.Equal(new[] { "kiwi", "kiwi pie", "kiwi kiwi", "pineapple" }, new[] { first.GetText(0, 0), first.GetText(2, 2), first.GetText(4, 0), data.GetText(3, 1) });
                first.SetValue(6, 0, "Ice");
                Assert.Equal(10, book.PerformReplaceUndoAction(false, "i", "I", true, false, false, false, true, false, false, false, 0, 0, -1, -1, -1, -1, KDSReplaceType.Text));
                Assert.Equal(new[] { "kIwI", "kIwI pIe", "kIwI kIwI", "pIneapple" }, new[] { first.GetText(0, 0), first.GetText(2, 2), first.GetText(4, 0), data.GetText(3, 1) });
                // Replacing across sheets leaves the first sheet active.
                Assert.Same(first, book.ActiveSheet);
                // Only the B1 in SUM(B1:B3) matches, since B3 does not contain B1, so the count is
                // 1.
                Assert.Equal(1, book.PerformReplaceUndoAction(false, "B1", "C1", true, false, false, false, false, false, false, true, 0, 0, -1, -1, -1, -1, KDSReplaceType.Formula));
                Assert.Equal("SUM(C1:B3)", data.GetFormula(1, 0));
                // Two undos revert the formula replace and then the whole-book "i" replace, in
                // reverse order.
                book.Undo();
                book.Undo();
                Assert.Equal("SUM(B1:B3)", data.GetFormula(1, 0));
                Assert.Equal(new[] { "kiwi", "kiwi pie", "kiwi kiwi", "pineapple" }, new[] { first.GetText(0, 0), first.GetText(2, 2), first.GetText(4, 0), data.GetText(3, 1) });
                // Undo leaves a cell the replace did not change as it was.
                Assert.Equal("Ice", first.GetText(6, 0));
                // Column by column, a match in a row's last column goes on to the next row.
                first.SetValue(0, 49, "fig");
                first.SetValue(1, 0, "fig");
                // The third flag turns on column-by-column order; both figs, at AX1 (column 49)
                // and A2, are replaced, for a count of 2.
                Assert.Equal(2, book.ReplaceAll(true, "fig", "date", false, false, true, false, true, false, false, false, 0, 0, -1, -1, -1, -1, KDSReplaceType.Text));
                Assert.Equal(new[] { "date", "date" }, new[] { first.GetText(0, 49), first.GetText(1, 0) });
            });
        }
    }
}
