/*
 * Checks cell locking and sheet protection. It covers locking ranges, rows, columns and formula
 * cells, undoing a lock, the lock state of the whole workbook, and clearing and restoring the
 * colors of locked cells. NewBook inserts an empty sheet, so each workbook here has two sheets.
 * Locked cells report KDSCommConst.LockedCellBackColor as their back color.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.KDSReportCommon.Const;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    public class ProtectionTests
    {
        private static KDSWorkBook NewBook(Form form)
        {
            KDSWorkBook book = new KDSWorkBook();
            form.Controls.Add(book);
            book.InsertEmptySheet();
            return book;
        }

        [Fact]
        public void LocksRangesRowsColumnsAndFormulaCells()
        {
            using (Form form = new Form())
            {
                KDSWorkSheet sheet = NewBook(form).ActiveSheet;
                // Unprotect with an empty password succeeds on the new sheet, which then reports
                // that it is not protected.
                Assert.True(sheet.Unprotect(""));
                Assert.False(sheet.IsProtect);
                // The arguments are start row, start column, end row and end column, all
                // inclusive, so (1,1,2,2) locks B2:C3 and D3 is outside.
                sheet.LockRange(1, 1, 2, 2);
                Assert.True(sheet.GetRange("C3").Locked);
                Assert.Equal(KDSCommConst.LockedCellBackColor, sheet.GetRange("B2").BackColor);
                Assert.False(sheet.GetRange("D3").Locked);
                // (1,1,1,2) unlocks only B2:C2, so C3 stays locked.
                sheet.ResetLockedRange(1, 1, 1, 2);
                Assert.False(sheet.GetRange("C2").Locked);
                Assert.True(sheet.GetRange("C3").Locked);
                // The end row 3 comes before the start row 4, so nothing is locked.
                sheet.LockRange(4, 3, 3, 3);
                Assert.False(sheet.GetRange("D4").Locked || sheet.GetRange("D5").Locked);
                // Locking a whole row or column turns protection on for the sheet; LockRow(5)
                // covers row 6 from column A, and LockColumn(7) covers column H, down to row 20 at
                // least.
                sheet.LockRow(5);
                sheet.LockColumn(7);
                Assert.True(sheet.IsProtect);
                Assert.True(sheet.GetRange("A6").Locked);
                Assert.True(sheet.GetRange("H20").Locked);
                sheet.ResetLockedRow(5);
                Assert.False(sheet.GetRange("A6").Locked);
                sheet.SetFormula(10, 0, "=A1+B1");
                sheet.SetFormula(10, 1, "=SUM(A1:A3)");
                sheet.SetFormula(10, 2, "=ROUND(A1,2)");
                // After this call A11 and B11 are locked, but C11, whose formula is ROUND(A1,2),
                // is not.
                sheet.LockRefFormulaCells();
                Assert.True(sheet.GetRange("A11").Locked);
                Assert.True(sheet.GetRange("B11").Locked);
                Assert.False(sheet.GetRange("C11").Locked);
            }
        }

        [Fact]
        public void RangeLockFollowsTheSelectionUndoesAndStopsCut()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form);
                KDSWorkSheet sheet = book.ActiveSheet;
                KDRange range = sheet.GetRange("A1:B1");
                range.Lock();
                Assert.True(sheet.GetRange("B1").Locked);
                // UnLock also removes the lock color, so B1 goes back to no back color.
                range.UnLock();
                Assert.False(sheet.GetRange("B1").Locked);
                Assert.Equal(Color.Empty, sheet.GetRange("B1").BackColor);
                sheet.SetActiveCell(3, 3);
                sheet.AddSelection(3, 3, 2, 2);
                // SetRangeLock(true, false) locks the selected D4:E5, and a cut then fails. Undo
                // reverses that lock, so E5 is unlocked again and the cut succeeds.
                book.Selection.SetRangeLock(true, false);
                Assert.True(sheet.GetRange("E5").Locked);
                Assert.False(sheet.Cut(false));
                book.Undo();
                Assert.False(sheet.GetRange("E5").Locked);
                Assert.True(sheet.Cut(false));
            }
        }

        [Fact]
        public void LockSheetsMakesEverySheetReadOnly()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form);
                // Protect returns false here, yet LockSheets still locks both sheets, and
                // UnLockSheets releases them.
                Assert.False(book.Protect("pw", true, true));
                book.LockSheets();
                Assert.True(book.IsLock);
                Assert.True(book.Sheets[0].IsLocked && book.Sheets[1].IsLocked);
                book.UnLockSheets();
                Assert.False(book.IsLock);
                Assert.False(book.Sheets[0].IsLocked || book.Sheets[1].IsLocked);
            }
        }

        [Fact]
        public void ClearLockedCellStyleThenResetPutsColorsBack()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = NewBook(form);
                KDSWorkSheet sheet = book.ActiveSheet;
                sheet.SetValue(2, 2, 1.0);
                sheet.LockRange(0, 0, 0, 1);
                sheet.GetRange("B3").ForeColor = Color.Red;
                // After clearing, locked A1 shows white and B3's red fore color shows as black.
                book.ClearLockedCellStyle(sheet.KDSSheet, true);
                Assert.Equal(Color.White, sheet.GetRange("A1").BackColor);
                Assert.Equal(Color.Black, sheet.GetRange("B3").ForeColor);
                // Resetting restores the lock color on A1 and the red on B3, and C3, which only
                // holds a value, still has no back color.
                book.ResetLockedCellStyle(sheet.KDSSheet, true);
                Assert.Equal(KDSCommConst.LockedCellBackColor, sheet.GetRange("A1").BackColor);
                Assert.Equal(Color.Red, sheet.GetRange("B3").ForeColor);
                Assert.Equal(Color.Empty, sheet.GetRange("C3").BackColor);
            }
        }
    }
}
