/*
 * Each test selects a block with Host.Select and styles it through book.Selection or the
 * workbook's Perform calls. It then checks cells and the IsSame or merge-status queries over the
 * selection. Finally it calls Undo once per change and checks that the earlier look returns. The
 * IsSame queries turn false as soon as the selection reaches cells the change did not touch.
 */
using System.Drawing;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// Styling a selection through the library's calls, the IsSame* queries over it, and Undo of each change.
    /// </summary>
    public class StylingTests
    {
        [Fact]
        public void FontColourAndAlignment()
        {
            Host.Run((book, sheet) =>
            {
                // Bottom alignment set straight on the range is the state Undo must return to; it
                // is not one of the five undone steps.
                sheet.GetRange("A1:B3").VerticalAlignment = KDSEnums.enuVAlign.Bottom;
                Host.Select(sheet, 0, 0, 2, 2);
                Assert.False(book.Selection.IsSameFontStyle(FontStyle.Bold));
                book.Selection.SetFontBold(true, false);
                // true sets the fore colour and false the back colour, as the asserts on B2 show.
                book.Selection.SetRangeColor(Color.Red, true, false);
                book.Selection.SetRangeColor(Color.Yellow, false, false);
                book.Selection.SetRangeHorizontalAlignment(KDSEnums.enuHAlign.H_RIGHT, false);
                book.Selection.SetRangeVerticalAlignment(KDSEnums.enuVAlign.V_TOP, false);
                KDRange cell = sheet.GetRange("B2");
                Assert.True(cell.Font.Bold);
                Assert.Equal(Color.Red, cell.ForeColor);
                Assert.Equal(Color.Yellow, cell.BackColor);
                // H_RIGHT and V_TOP read back equal to Right and Top.
                Assert.Equal(KDSEnums.enuHAlign.Right, cell.HorizontalAlignment);
                Assert.Equal(KDSEnums.enuVAlign.Top, cell.VerticalAlignment);
                Assert.True(book.Selection.IsSameFontStyle(FontStyle.Bold) && book.Selection.IsSameFontColor() && book.Selection.IsSameBackColor());
                Assert.True(book.Selection.IsSameHorizontalAlign() && book.Selection.IsSameVerticalAlign());

                // Three rows take in row 2, which none of the changes reached, so every IsSame
                // query turns false.
                Host.Select(sheet, 0, 0, 3, 2);
                Assert.False(book.Selection.IsSameFontStyle(FontStyle.Bold) || book.Selection.IsSameFontColor() || book.Selection.IsSameBackColor());
                Assert.False(book.Selection.IsSameHorizontalAlign() || book.Selection.IsSameVerticalAlign());

                // Five Undo calls, one for each styling call, bring B2 back to no bold and empty
                // colours. Horizontal alignment returns to General and vertical alignment to the
                // Bottom set directly.
                for (int i = 0; i < 5; i++)
                {
                    book.Undo();
                }
                Assert.False(cell.Font.Bold);
                Assert.Equal(Color.Empty, cell.ForeColor);
                Assert.Equal(Color.Empty, cell.BackColor);
                Assert.Equal(KDSEnums.enuHAlign.General, cell.HorizontalAlignment);
                Assert.Equal(KDSEnums.enuVAlign.Bottom, cell.VerticalAlignment);

                book.Selection.SetFontSize(14f, false);
                book.Selection.SetFontBold(true, false);
                book.Selection.SetFontItalic(true, false);
                book.Selection.SetFontUnderLine(true, false);
                book.Selection.SetFontStrikeout(true, false);
                string name = cell.Font.Name;
                // SetFontRegular drops bold, italic, underline and strikeout but keeps the size 14
                // and the font name.
                book.Selection.SetFontRegular(false);
                Assert.Equal(FontStyle.Regular, cell.Font.KDSFont.Style);
                Assert.Equal(14f, cell.Font.Size);
                Assert.Equal(name, cell.Font.Name);
            });
        }

        [Fact]
        public void BordersOfABlock()
        {
            Host.Run((book, sheet) =>
            {
                // The block is B2:D4, so C3 is inside it and C2 is on its top edge.
                Host.Select(sheet, 1, 1, 3, 3);
                Assert.False(book.Selection.IsSameTopOrBottomBorder("HTop"));
                // AllBorder gives every edge width 1, inner ones included, so the mid-border
                // queries agree.
                book.SetBorderWithBorderStype(CellRangeBorderStyle.AllBorder, false);
                KDBorder border = sheet.GetRange("C3").Border;
                Assert.Equal(1, border.KDHorizontalTopBorderSide.BorderWidth);
                Assert.Equal(1, border.KDVerticalRightBorderSide.BorderWidth);
                Assert.True(book.Selection.IsSameTopOrBottomBorder("HTop") && book.Selection.IsSameLeftOrRigthBorder("VLeft"));
                Assert.True(book.Selection.IsSameMidBorder("HMid") && book.Selection.IsSameMidBorder("VMid"));

                // The thick box makes the outer edge width 2, as C2's top shows, while C3's inner
                // top stays 1. After this change HMid no longer reports the same border.
                book.SetBorderWithBorderStype(CellRangeBorderStyle.ThickBoxBorder, false);
                Assert.Equal(2, sheet.GetRange("C2").Border.KDHorizontalTopBorderSide.BorderWidth);
                Assert.Equal(1, sheet.GetRange("C3").Border.KDHorizontalTopBorderSide.BorderWidth);
                Assert.False(book.Selection.IsSameMidBorder("HMid"));
                // The first Undo takes back the thick box, and the second takes back the borders.
                book.Undo();
                Assert.Equal(1, sheet.GetRange("C2").Border.KDHorizontalTopBorderSide.BorderWidth);
                book.Undo();
                Assert.Equal(0, sheet.GetRange("C3").Border.KDHorizontalTopBorderSide.BorderWidth);
            });
        }

        [Fact]
        public void MergeAndUnMerge()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(0, 0, "m");
                Host.Select(sheet, 0, 0, 2, 2);
                Assert.Equal(KDSEnums.SelectionMergedStatus.NoMerged, sheet.SelectionMergedStatus);
                // Merging A1:B2 keeps "m" and centres it. Merging again with Left and Top still
                // returns true but leaves the Center alignment.
                Assert.True(book.Selection.Merge(KDSEnums.enuHAlign.Center, KDSEnums.enuVAlign.Center));
                Assert.Equal(KDSEnums.SelectionMergedStatus.UnionMerged, sheet.SelectionMergedStatus);
                Assert.True(book.Selection.Merged);
                Assert.Equal("m", sheet.GetText(0, 0));
                Assert.Equal(KDSEnums.enuHAlign.Center, sheet.GetRange("A1").HorizontalAlignment);
                Assert.True(book.Selection.Merge(KDSEnums.enuHAlign.Left, KDSEnums.enuVAlign.Top));
                Assert.Equal(KDSEnums.enuHAlign.Center, sheet.GetRange("A1").HorizontalAlignment);
                // A selection that takes in the merged block and more reports AssociatedMerged.
                Host.Select(sheet, 0, 0, 3, 2);
                Assert.Equal(KDSEnums.SelectionMergedStatus.AssociatedMerged, sheet.SelectionMergedStatus);

                Host.Select(sheet, 0, 0, 1, 1);
                // With only A1 selected, the call with false unmerges the whole block, and the
                // selection then reports its two rows. Undo brings back the row span of 2.
                book.PerformCellRangeMergeUndoAction(book, false);
                Assert.Equal(KDSEnums.SelectionMergedStatus.NoMerged, sheet.SelectionMergedStatus);
                Assert.Equal(2, book.Selection.RowCount);
                book.Undo();
                Assert.Equal(2, sheet.GetRange("A1").RowSpan);
            });
        }

        [Fact]
        public void AutoNewLine()
        {
            Host.Run((book, sheet) =>
            {
                Host.Select(sheet, 0, 0, 2, 2);
                Assert.False(book.Selection.IsSelectionAutoNewLined());
                // true turns on word wrap over the selection, as B2's format shows.
                book.PerformCellRangeNewLineUndoAction(book, true);
                Assert.True(book.Selection.IsSelectionAutoNewLined());
                Assert.True(sheet.GetRange("B2").Format.WordWrap);
                book.Undo();
                Assert.False(book.Selection.IsSelectionAutoNewLined());
            });
        }

        [Fact]
        public void FormatBrushCopiesFormatsNotValues()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(0, 0, 1.5);
                KDRange source = sheet.GetRange("A1");
                source.BackColor = Color.Green;
                source.Format = new KDNumberFormat { DecimalPlaces = 2 };
                sheet.SetValue(0, 2, 3);
                Host.Select(sheet, 0, 2, 2, 2);
                // Formats from the source A1 reach C1:D2: D2 turns green and the 3 in C1 shows two
                // decimals. The value stays 3, and A1 keeps its colour.
                book.Selection.DoFormatBrush(0, 2, 0, 0, 1, 1, 0, 2, 2, 2, false);
                Assert.Equal(Color.Green, sheet.GetRange("D2").BackColor);
                Assert.Equal("3.00", sheet.GetText(0, 2));
                Assert.Equal(Color.Green, source.BackColor);
                // Undo takes back both the colour and the number format.
                book.Undo();
                Assert.Equal(Color.Empty, sheet.GetRange("D2").BackColor);
                Assert.Equal("3", sheet.GetText(0, 2));
            });
        }
    }
}
