/*
 * Checks that each number-format kind makes a cell show the expected text and report the matching
 * FormatType and format class. The format can be assigned to Format, passed to SetCellRangeType,
 * or cloned first. It also checks that a number format passes over a text cell, and that a number
 * cell then refuses text. The second test covers SetCellDigit, SetDesc and SetNumberToChnText over
 * a selection, including the out value that last call hands back.
 */
using System;
using System.Windows.Forms;
using Kingdee.BOS;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// Number formats given to ranges of a sheet: the text the cells show and the format read back.
    /// </summary>
    public class RangeFormatTests
    {
        [Fact]
        public void EachFormatKindGivesItsText()
        {
            // Each case is a format, the value written, the text the cell must show and the
            // FormatType it must report. For example, the percent format with one place turns
            // 0.125 into "12.5%". The number format with a "," separator and two places turns
            // 1234.56 into "1,234.56".
            var cases = new (KDBaseFormat Format, object Value, string Text, KDSEnums.enumXlKDBaseFormatType Type)[]
            {
                (new KDGeneralFormat { FormatString = "0.0" }, 1234.56, "1234.6", KDSEnums.enumXlKDBaseFormatType.General),
                (new KDNumberFormat { DecimalPlaces = 2, ShowSeparator = true, Separator = "," }, 1234.56, "1,234.56", KDSEnums.enumXlKDBaseFormatType.Number),
                (new KDCurrencyFormat { CurrencySymbol = "$", DecimalPlaces = 2 }, 1234.56, "$1234.56", KDSEnums.enumXlKDBaseFormatType.Currency),
                (new KDPercentFormat { DecimalPlaces = 1 }, 0.125, "12.5%", KDSEnums.enumXlKDBaseFormatType.Percent),
                (new KDDateTimeFormat { UserDefinedFormat = "yyyy-MM-dd", KDSDateTimeFormat = KDSEnums.enumXlDateTimeFormat.xlCustomDateTimeFormat }, new DateTime(2024, 3, 5), "2024-03-05", KDSEnums.enumXlKDBaseFormatType.Date),
                (new KDTextFormat { CharacterCasing = CharacterCasing.Upper }, "abc", "ABC", KDSEnums.enumXlKDBaseFormatType.Txt),
                (new KDMaskFormat { Mask = "###-###" }, "123456", "123-456", KDSEnums.enumXlKDBaseFormatType.Mask),
                (new KDScientCountFormat { FormatString = "0.00E+00" }, 12345.0, "1.23E+04", KDSEnums.enumXlKDBaseFormatType.ScientCount),
                (new KDAccountFormat { ShowCurrencySymbol = true, CurrencySymbol = "$", DecimalPlaces = 2 }, 1234.5, "$1,234.50", KDSEnums.enumXlKDBaseFormatType.Account),
                // These two change only what is painted (FormatTests), not the cell's text.
                (new KDChnFormat { ToUpper = true }, 1005.5, "1005.5", KDSEnums.enumXlKDBaseFormatType.Chn),
                (new KDMultilingualFormat(), "{\"2052\":\"合计\"}", "{\"2052\":\"合计\"}", KDSEnums.enumXlKDBaseFormatType.Multilingual),
            };
            Host.Run((book, sheet) =>
            {
                // Case i uses row i. Column A takes the format by assignment, column B through
                // SetCellRangeType and column C through a clone, so all three ways must give the
                // same text.
                for (int row = 0; row < cases.Length; row++)
                {
                    sheet.SetValue(row, 0, cases[row].Value);
                    sheet.SetValue(row, 1, cases[row].Value);
                    sheet.GetRange(row, 0).Format = cases[row].Format;
                    sheet.GetRange(row, 1).SetCellRangeType(cases[row].Format);
                    KDRange cell = sheet.GetRange(row, 0);
                    Assert.Equal(cases[row].Text, cell.Text);
                    Assert.Equal(cases[row].Text, sheet.GetText(row, 1));
                    Assert.Equal(cases[row].Type, cell.FormatType);
                    // The format read back must be of the same class as the one given, not only of
                    // the matching FormatType.
                    Assert.Equal(cases[row].Format.GetType(), cell.Format.GetType());
                    // A clone is a format of the same kind, giving the same text.
                    sheet.SetValue(row, 2, cases[row].Value);
                    sheet.GetRange(row, 2).Format = (KDBaseFormat)cases[row].Format.Clone();
                    Assert.Equal(cases[row].Text, sheet.GetText(row, 2));
                }

                // Text does not suit a number format: the cell keeps its type, and a number cell refuses text.
                KDRange block = sheet.GetRange("A20:B20");
                sheet.SetValue(19, 0, "abc");
                sheet.SetValue(19, 1, 5);
                // One format goes over A20:B20. A20 holds text, so it stays General, while B20
                // holds 5 and shows it with one decimal place.
                block.Format = new KDNumberFormat { DecimalPlaces = 1 };
                Assert.Equal(KDSEnums.enumXlKDBaseFormatType.General, sheet.GetRange("A20").FormatType);
                Assert.Equal("5.0", sheet.GetText(19, 1));
                // Now that B20 is a number cell, writing text to it throws KDException.
                // ResetCellType afterwards drops the format, so 5 shows bare.
                Assert.Throws<KDException>(() => sheet.SetValue(19, 1, "abc"));
                sheet.GetRange("B20").ResetCellType();
                Assert.Equal("5", sheet.GetText(19, 1));
            });
        }

        [Fact]
        public void DigitsAndChineseAmounts()
        {
            Host.Run((book, sheet) =>
            {
                sheet.SetValue(0, 0, 3.14159);
                sheet.SetValue(0, 1, "text");
                // The same digit count goes on a number cell and a text cell. 3.14159 becomes a
                // Number cell showing "3.142", while the text cell keeps General.
                sheet.SetCellDigit(0, 0, 3);
                sheet.SetCellDigit(0, 1, 3);
                Assert.Equal("3.142", sheet.GetText(0, 0));
                Assert.Equal(KDSEnums.enumXlKDBaseFormatType.Number, sheet.GetRange("A1").FormatType);
                Assert.Equal(KDSEnums.enumXlKDBaseFormatType.General, sheet.GetRange("B1").FormatType);
                sheet.SetValue(1, 0, 3.14159);
                // With 0 passed to SetDesc, 3.14159 shows as "3".
                sheet.GetRange("A2").SetDesc(0);
                Assert.Equal("3", sheet.GetText(1, 0));

                sheet.SetValue(2, 0, 1005.5);
                sheet.SetValue(2, 1, 12);
                sheet.SetActiveCell(2, 0);
                sheet.AddSelection(2, 0, 1, 2);
                // The selection is A3:B3 with A3 active, and both amounts are rewritten as Chinese
                // capital amount text. The out value is "12" on the first call and empty when the
                // call is repeated.
                book.Selection.SetNumberToChnText(true, out string old);
                Assert.Equal("壹仟零伍元伍角整", sheet.GetText(2, 0));
                Assert.Equal("壹拾贰元整", sheet.GetText(2, 1));
                Assert.Equal("12", old);
                book.Selection.SetNumberToChnText(true, out old);
                Assert.Equal("", old);
            });
        }
    }
}
