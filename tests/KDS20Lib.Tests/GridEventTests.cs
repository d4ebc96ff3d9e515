/*
 * Drives the workbook's control as a user would, sending mouse and key events through Control's
 * protected On* handlers. The tests check which host events fire, in what order, and what ends up
 * in cells, tabs and the attached formula box. At turns a cell's row and column into a client
 * point from the header rectangles and cell sizes. Click, Type and Press send a down/up pair, one
 * key press per character and a single key down. Several tests register handlers on the book
 * before acting, so the list they fill records the order of events. Undo and Redo are checked
 * after edits and renames, and the hyperlink tests check that following a link moves sheet, cell
 * and selection without touching the undo list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// A user's clicks and keys reach the grid as Windows Forms delivers them, through the control's protected
    /// On* methods (called here by reflection, as Mono has no way to post real input messages to it).
    /// </summary>
    public class GridEventTests
    {
        private static void Send(KDSWorkBook book, string method, EventArgs e)
        {
            // The lookup fixes the parameter type to e's own type, which picks the overload taking
            // MouseEventArgs, KeyEventArgs or KeyPressEventArgs; the call goes to the book's
            // KDSCtrl.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(book.KDSCtrl, new object[] { e });
        }

        /// <summary>
        /// The centre of a cell, from the headers' rectangles and the sizes of the rows and columns before it.
        /// </summary>
        private static Point At(KDSWorkBook book, int row, int column)
        {
            KDSWorkSheet sheet = book.ActiveSheet;
            // Cells start right of the row header and below the column header; for column 1, x is
            // that edge plus column 0's width plus half of column 1's width. Sizes are summed from
            // row and column 0, so the point fits a sheet showing its top-left corner, or a frozen
            // row 0.
            int x = book.GetRowHeaderRectangle(0).Right, y = book.GetColumnHeaderRectangle(0).Bottom;
            for (int c = 0; c < column; c++)
            {
                x += (int)sheet.GetRange(0, c).ColumnWidth;
            }
            for (int r = 0; r < row; r++)
            {
                y += (int)sheet.GetRange(r, 0).RowHeight;
            }
            return new Point(x + (int)sheet.GetRange(row, column).ColumnWidth / 2, y + (int)sheet.GetRange(row, column).RowHeight / 2);
        }

        private static void Mouse(KDSWorkBook book, string method, Point p, int clicks = 1)
        {
            // Left button with no wheel delta; clicks is 2 only for the double click that opens a
            // tab for renaming.
            Send(book, method, new MouseEventArgs(MouseButtons.Left, clicks, p.X, p.Y, 0));
        }

        private static void Click(KDSWorkBook book, Point p)
        {
            // A down then an up at one point, which the grid treats as a click on that cell.
            Mouse(book, "OnMouseDown", p);
            Mouse(book, "OnMouseUp", p);
        }

        private static void Type(KDSWorkBook book, string text)
        {
            foreach (char c in text)
            {
                // Each character goes as a key press, as typing does; the first one on a selected
                // cell opens the editor.
                Send(book, "OnKeyPress", new KeyPressEventArgs(c));
            }
        }

        private static void Press(KDSWorkBook book, Keys key)
        {
            Send(book, "OnKeyDown", new KeyEventArgs(key));
        }

        [Fact]
        public void ClickOnCellReachesHostHandlers()
        {
            Host.Run((book, sheet) =>
            {
                var seen = new List<string>();
                book.KDSEnterCellHandler += (s, e) => seen.Add("enter " + e.Row + "," + e.Column);
                book.KDSSelectionChangedHandler += (s, e) => seen.Add("selection " + e.RowBegin + "," + e.ColumnBegin + ":" + e.RowEnd + "," + e.ColumnEnd);
                book.KDSRangeClickedHandler += (s, e) => seen.Add("click " + e.Row + "," + e.Column + " " + e.Button);
                // A single click raises enter-cell, then selection changed, then the click itself,
                // each for row 2, column 1.
                Click(book, At(book, 2, 1));
                Assert.Equal(new[] { "enter 2,1", "selection 2,1:2,1", "click 2,1 Left" }, seen);
            });
        }

        [Fact]
        public void TypingInCellEditsItThroughTheEditor()
        {
            Host.Run((book, sheet) =>
            {
                var seen = new List<string>();
                book.KDSEditModeOnHandler += (s, e) => seen.Add("on " + book.EditingControl.Text);
                book.KDSCellDataChangedHandler += (s, e) => seen.Add("changed " + e.Row + "," + e.Column);
                book.KDSEditModeOffHandler += (s, e) => seen.Add("off");
                Click(book, At(book, 1, 1));
                // The first typed character starts edit mode, so the mode-on handler sees the
                // editor text "1", not "12".
                Type(book, "12");
                Assert.True(book.EditMode);
                // Enter commits the edit, raises the data-changed and mode-off events, stores 12
                // as the number 12.0 and moves the active cell down to row 2.
                Press(book, Keys.Enter);
                Assert.Equal(new[] { "on 1", "changed 1,1", "off" }, seen);
                Assert.Equal(12.0, sheet.GetValue(1, 1));
                Assert.Equal(2, sheet.ActiveCell.RowIndex);
                // The typed change is an undo step; an edit that changes nothing is none.
                book.StartCellEditing(false);
                Assert.True(book.StopCellEditing());
                // Undo goes back past the editing session that changed nothing to the typed
                // change, and Redo restores it.
                book.Undo();
                Assert.Null(sheet.GetValue(1, 1));
                book.Redo();
                Assert.Equal(12.0, sheet.GetValue(1, 1));
            });
        }

        [Fact]
        public void FormatsRefuseTextTheyCannotHoldAndAllTextWhenReadOnly()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(1, 1, 5.0);
                sheet.GetRange(1, 1).Format = new KDNumberFormat { DecimalPlaces = 1 };
                Click(book, At(book, 1, 1));
                // Letters cannot be held under a number format, so the entry is refused and the
                // cell keeps 5.0.
                Type(book, "abc");
                Press(book, Keys.Enter);
                Assert.Equal("5.0", sheet.GetText(1, 1));
                // A read-only percent format refuses any text, and 5 still shows as 500.0% with
                // one decimal.
                sheet.GetRange(1, 1).Format = new KDPercentFormat { DecimalPlaces = 1, ReadOnly = true };
                Click(book, At(book, 1, 1));
                Type(book, "7");
                Press(book, Keys.Enter);
                Assert.Equal("500.0%", sheet.GetText(1, 1));
            });
        }

        [Fact]
        public void StartCellEditingForAFormulaOpensTheEditorOnIt()
        {
            Host.Run((book, sheet) =>
            {
                bool editFormula = false;
                book.KDSEditModeStartingHandler += (s, e) => editFormula = e.EditFormula;
                sheet.SetActiveCell(0, 1);
                // With true, the editing-starting event reports EditFormula, and the typed text is
                // stored as B1's formula, not its value.
                book.StartCellEditing(true);
                Assert.True(editFormula);
                Type(book, "A1*2");
                Assert.True(book.StopCellEditing());
                Assert.Equal("A1*2", sheet.GetFormula(0, 1));
            });
        }

        [Fact]
        public void ArrowKeyLeavesAMergedCellFromItsEdge()
        {
            Host.Run((book, sheet) =>
            {
                Host.Select(sheet, 1, 1, 2, 2);
                // Merges B2:C3, so the active cell C3 lies inside the merge.
                book.Selection.Merge(KDSEnums.enuHAlign.Center, KDSEnums.enuVAlign.Center);
                sheet.SetActiveCell(2, 2);
                // Up from inside the merge leaves it from its top edge, row 1, landing on row 0 in
                // the same column, 2.
                Press(book, Keys.Up);
                Assert.Equal(new[] { 0, 2 }, new[] { sheet.ActiveCell.RowIndex, sheet.ActiveCell.ColumnIndex });
            });
        }

        [Fact]
        public void RenamingSheetOnItsTabIsUndone()
        {
            Host.Run((book, sheet) =>
            {
                var names = new List<string>();
                book.KDSKDSActiveSheetPropertyChangedHandler += (s, e) => names.Add(e.PropertyName + " " + book.KDSCtrl.ActiveSheet.SheetName);
                // The tab's centre is clicked and then double-clicked, which opens the tab's name
                // for typing.
                Rectangle tab = book.GetSheetTabRectangle(0);
                Point p = new Point(tab.X + tab.Width / 2, tab.Y + tab.Height / 2);
                Click(book, p);
                Mouse(book, "OnMouseDoubleClick", p, 2);
                Type(book, "Totals");
                // Enter ends the rename with a single SheetName change, after which the sheets
                // collection finds the sheet by its new name.
                Press(book, Keys.Enter);
                Assert.Equal(new[] { "SheetName Totals" }, names);
                Assert.Equal("Totals", book.ActiveSheet.Name);
                Assert.Same(book.ActiveSheet, book.Sheets["Totals"]);
                // The rename is an undo step, so Undo restores Sheet1.
                book.Undo();
                Assert.Equal("Sheet1", book.ActiveSheet.Name);
            });
        }

        [Fact]
        public void DragFillFromTwoCellsContinuesTheSeries()
        {
            Host.Run((book, sheet) =>
            {
                book.AllowDragFill = true;
                sheet.SetValue(0, 0, 5);
                sheet.SetValue(1, 0, 7);
                book.KDSDragFillBlockCompletedHandler += (s, e) => sheet.DragAndFill(e, false);
                // Pressing on A1, dragging to A2 and releasing selects A1:A2 as the fill source.
                Mouse(book, "OnMouseDown", At(book, 0, 0));
                Send(book, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, At(book, 1, 0).X, At(book, 1, 0).Y, 0));
                Mouse(book, "OnMouseUp", At(book, 1, 0));
                // One pixel inside the bottom-right corner of A2 is where the fill handle is
                // grabbed.
                Point corner = At(book, 1, 0) + new Size((int)sheet.GetRange(1, 0).ColumnWidth / 2 - 1, (int)sheet.GetRange(1, 0).RowHeight / 2 - 1);
                Mouse(book, "OnMouseDown", corner);
                // Releasing at A5 raises the completed-drag event, whose handler calls
                // DragAndFill; the 5, 7 series steps by 2 to 9, 11 and 13.
                Mouse(book, "OnMouseUp", At(book, 4, 0));
                Assert.Equal(new[] { "9", "11", "13" }, new[] { sheet.GetText(2, 0), sheet.GetText(3, 0), sheet.GetText(4, 0) });
            });
        }

        [Fact]
        public void FrozenRowHasNoFillHandleOfASelectionScrolledUnderIt()
        {
            Host.Run((book, sheet) =>
            {
                book.AllowDragFill = true;
                // Row 0 stays frozen, so At still places it correctly after scrolling.
                book.FreezeFirstRow();
                sheet.SetValue(3, 1, 5.0);
                Click(book, At(book, 3, 1));
                // A wheel delta of -120 is one notch down, scrolling B4's selection up towards the
                // frozen row.
                Send(book, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                // Clicking at B1's bottom-right corner, where the scrolled selection's fill handle
                // could be drawn, just selects B1 and fills nothing.
                Click(book, At(book, 0, 1) + new Size((int)sheet.GetRange(0, 1).ColumnWidth / 2 - 1, (int)sheet.GetRange(0, 1).RowHeight / 2 - 1));
                Assert.Null(sheet.GetValue(0, 1));
                Assert.Equal(0, sheet.ActiveCell.RowIndex);
            });
        }

        [Fact]
        public void FormulaBoxShowsActiveCellFormula()
        {
            Host.Run((book, sheet) =>
            {
                var box = new KDFormulaTextBox();
                // From here on the box follows the active cell's formula.
                book.AttachFormulaTo(box);
                sheet.SetFormula(0, 2, "SUM(A1:B1)");
                Click(book, At(book, 0, 2));
                // The formula is shown with a leading = sign.
                Assert.Equal("=SUM(A1:B1)", box.Text);
                Click(book, At(book, 1, 1));
                Type(book, "4");
                // B2 is being edited with a plain value and has no formula to show, so the box is
                // empty.
                Assert.Equal("", box.Text);
            });
        }

        [Fact]
        public void FormulaBoxDoesNotWriteALockedCell()
        {
            Host.Run((book, sheet) =>
            {
                var box = new KDFormulaTextBox();
                book.AttachFormulaTo(box);
                sheet.SetValue(0, 0, 5.0);
                // Locking row 0 locks A1, the cell the box will try to write.
                sheet.LockRow(0);
                Click(book, At(book, 0, 0));
                box.Text = "7";
                // Enter is sent to the box's own OnKeyDown, which has a single overload, so no
                // parameter types are given.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.Equal(5.0, sheet.GetValue(0, 0));
                // The write is refused, and the box goes back to the cell's shown text, "5".
                Assert.Equal("5", box.Text);
            });
        }

        [Fact]
        public void LockedSheetsRefuseTypingButFollowLinks()
        {
            Host.Run((book, sheet) =>
            {
                book.Sheets.Add();
                Click(book, At(book, 0, 0));
                // Adds a link on A1 pointing at C4 on Sheet2, as an undo step.
                book.PerforHyperLinkUndoAction("Go", "Sheet2", "C4", true);
                // With the sheets locked, typing into B2 is refused and B2 stays null.
                book.LockSheets();
                Click(book, At(book, 1, 1));
                Type(book, "7");
                Press(book, Keys.Enter);
                Assert.Null(sheet.GetValue(1, 1));
                Point cell = At(book, 0, 0);
                // The click lands 4 pixels in from A1's left edge, the same offset the hyperlink
                // test uses to follow a link, and it still moves the book to Sheet2.
                Click(book, new Point(cell.X - (int)sheet.GetRange(0, 0).ColumnWidth / 2 + 4, cell.Y + 5));
                Assert.Equal("Sheet2", book.ActiveSheet.Name);
            });
        }

        [Fact]
        public void ClickOnHyperlinkMovesToItsTarget()
        {
            Host.Run((book, sheet) =>
            {
                book.Sheets.Add();
                // The target sheet's active cell keeps its value.
                book.Sheets[1].SetValue(0, 0, "kept");
                // Clicks near a cell's left edge and checks that the link took the book to Sheet2,
                // with active cell and selection both at the target, edit mode off and A1's value
                // untouched.
                Action<int, int, int, int> follow = (row, column, targetRow, targetColumn) =>
                {
                    Point cell = At(book, row, column);
                    Click(book, new Point(cell.X - (int)sheet.GetRange(row, column).ColumnWidth / 2 + 4, cell.Y + 5));
                    Assert.Equal("Sheet2", book.ActiveSheet.Name);
                    Assert.Equal(new[] { targetRow, targetColumn }, new[] { book.ActiveSheet.ActiveCell.RowIndex, book.ActiveSheet.ActiveCell.ColumnIndex });
                    Assert.Equal(new[] { targetRow, targetColumn }, new[] { book.Selection.RowIndex, book.Selection.ColumnIndex });
                    Assert.False(book.EditMode);
                    Assert.Equal("kept", book.ActiveSheet.GetValue(0, 0));
                };
                // A link set with no undo step: the click leaves the undo list empty.
                Click(book, At(book, 1, 0));
                // B2 names row 1, column 1, the target that follow(1, 0, 1, 1) checks.
                sheet.GetRange(1, 0).SetHyperLinkRange("Back", "Sheet2", "B2", true);
                Assert.False(book.CanUndo);
                follow(1, 0, 1, 1);
                Assert.False(book.CanUndo);

                // A link set as an undo step keeps its step after the click.
                book.ActiveSheet = sheet;
                Click(book, At(book, 0, 0));
                // C4 is row 3, column 2, hence follow(0, 0, 3, 2); the pending undo action after
                // setting the link must be the same object after the click.
                book.PerforHyperLinkUndoAction("Go", "Sheet2", "C4", true);
                object step = book.GetPendingUndoAction();
                follow(0, 0, 3, 2);
                Assert.Same(step, book.GetPendingUndoAction());
            });
        }
    }
}
