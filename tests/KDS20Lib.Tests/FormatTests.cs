/*
 * Checks the text produced by the number, currency, percent, account and date-time format classes,
 * and by two custom cell types when the grid paints them. The format classes are called directly
 * through Format. The cell types are driven through Paint, which draws onto a throwaway bitmap so
 * that PaintCell calls the overridden Format. The Shown subclasses record that text for the
 * assertions.
 */
using System;
using System.Drawing;
using FarPoint.Win.Spread;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// The report's format rules the library maps onto the grid's cell types, and the amounts and languages its
    /// own cell types paint (RangeFormatTests gives each kind's text through a range).
    /// </summary>
    public class FormatTests
    {
        [Fact]
        public void SignFormsFollowTheReportSettings()
        {
            // Two decimals with a comma separator; negative format 1 puts a negative amount in
            // parentheses, so -1234.5 becomes (1,234.50).
            KDNumberFormat number = new KDNumberFormat { DecimalPlaces = 2, ShowSeparator = true, Separator = "," };
            number.KDNumberNegativeFormat = KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat1;
            Assert.Equal("(1,234.50)", number.Format(-1234.5));
            KDCurrencyFormat currency = new KDCurrencyFormat { CurrencySymbol = "¥", DecimalPlaces = 2, ShowSeparator = true, Separator = "," };
            currency.KDCurrencyPositiveFormat = KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignPreceedsAmountAndLeftJustified;
            // The positive and negative forms are set separately: positive puts ¥ before the
            // amount, and negative puts it after the amount, followed by a minus sign.
            currency.KDCurrencyNegativeFormat = KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountLeftJustified;
            Assert.Equal("¥1,234.50", currency.Format(1234.5m));
            Assert.Equal("1,234.50¥-", currency.Format(-1234.5m));
            KDPercentFormat percent = new KDPercentFormat { DecimalPlaces = 1 };
            // Percent scales by 100, so -0.5 shows as 50.0% with one decimal, wrapped in
            // parentheses by Format3.
            percent.KDPercentNegativeFormat = KDSEnums.enumXlPercentNegativeFormat.Format3;
            Assert.Equal("(50.0%)", percent.Format(-0.5));
        }

        [Fact]
        public void DateTimeFormatReadsBackWhatWasSet()
        {
            KDDateTimeFormat format = new KDDateTimeFormat();
            // Setting and then reading back every member of the enum checks that the property
            // keeps each kind and does not map two onto one.
            foreach (KDSEnums.enumXlDateTimeFormat kind in Enum.GetValues(typeof(KDSEnums.enumXlDateTimeFormat)))
            {
                format.KDSDateTimeFormat = kind;
                Assert.Equal(kind, format.KDSDateTimeFormat);
            }
        }

        [Fact]
        public void AccountFormatShowsADashForZero()
        {
            KDAccountFormat format = new KDAccountFormat { ShowCurrencySymbol = true, CurrencySymbol = "$", DecimalPlaces = 2 };
            // A zero amount shows as the symbol and a dash followed by spaces, instead of 0.00.
            Assert.Equal("$-   ", format.Format(0));
        }

        [Fact]
        public void ChnCellTypePaintsCapitalAmount()
        {
            ShownChn cellType = new ShownChn { ToUpper = true, DecimalPlaces = 2 };
            // Both values have zero digits between non-zero ones; the first also has a third
            // decimal beyond the two kept.
            Paint(cellType, 1005.067);
            Assert.Equal("壹仟零伍元零柒分", cellType.Shown);
            Paint(cellType, 100020000.5);
            Assert.Equal("壹亿零贰万元伍角整", cellType.Shown);
        }

        [Fact]
        public void MultilingualCellTypePaintsTheLanguageEntry()
        {
            // LCID 2052 picks the JSON entry whose key is "2052" from the value's language map.
            ShownMultilingual cellType = new ShownMultilingual { LCID = 2052 };
            Paint(cellType, "{\"1033\":\"Total\",\"2052\":\"合计\"}");
            Assert.Equal("合计", cellType.Shown);
        }

        private static void Paint(FarPoint.Win.Spread.CellType.BaseCellType cellType, object value)
        {
            // The bitmap and graphics are disposed of after the single paint; only the side effect
            // of Format matters.
            using (Bitmap bitmap = new Bitmap(200, 20))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                cellType.PaintCell(g, new Rectangle(0, 0, 200, 20), new Appearance(), value, false, false, 1f);
            }
        }

        /// <summary>
        /// Keeps the text the cell type draws.
        /// </summary>
        private class ShownChn : KDChnCellType
        {
            /// <summary>
            /// Set on each Format call, so it holds the text of the last paint.
            /// </summary>
            public string Shown;

            public override string Format(object obj)
            {
                return Shown = base.Format(obj);
            }
        }

        private class ShownMultilingual : KDMultilingualCellType
        {
            public string Shown;

            public override string Format(object obj)
            {
                return Shown = base.Format(obj);
            }
        }
    }
}
