using System;
using System.Drawing;
using System.IO;
using System.Xml;
using FarPoint.Win.Spread;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    public class FormatTests
    {
        [Fact]
        public void NumberFormatGivesDecimalsSeparatorAndNegativeForm()
        {
            KDNumberFormat format = new KDNumberFormat { DecimalPlaces = 2, ShowSeparator = true, Separator = "," };
            format.KDNumberNegativeFormat = KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat1;
            Assert.Equal("1,234.50", format.Format(1234.5));
            Assert.Equal("(1,234.50)", format.Format(-1234.5));
        }

        [Fact]
        public void CurrencyFormatPlacesTheSymbol()
        {
            KDCurrencyFormat format = new KDCurrencyFormat { CurrencySymbol = "¥", DecimalPlaces = 2, ShowSeparator = true, Separator = "," };
            format.KDCurrencyPositiveFormat = KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignPreceedsAmountAndLeftJustified;
            format.KDCurrencyNegativeFormat = KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountLeftJustified;
            Assert.Equal("¥1,234.50", format.Format(1234.5m));
            Assert.Equal("1,234.50¥-", format.Format(-1234.5m));
        }

        [Fact]
        public void PercentFormatShowsHundredths()
        {
            KDPercentFormat format = new KDPercentFormat { DecimalPlaces = 1 };
            format.KDPercentNegativeFormat = KDSEnums.enumXlPercentNegativeFormat.Format3;
            Assert.Equal("12.5%", format.Format(0.125));
            Assert.Equal("(50.0%)", format.Format(-0.5));
        }

        [Fact]
        public void DateTimeFormatUsesPatternAndSeparator()
        {
            KDDateTimeFormat format = new KDDateTimeFormat { UserDefinedFormat = "yyyy/MM/dd", DateSeparator = "-" };
            format.KDSDateTimeFormat = KDSEnums.enumXlDateTimeFormat.xlCustomDateTimeFormat;
            Assert.Equal("2024-03-05", format.Format(new DateTime(2024, 3, 5)));
        }

        [Fact]
        public void TextFormatAppliesCasing()
        {
            KDTextFormat format = new KDTextFormat { CharacterCasing = System.Windows.Forms.CharacterCasing.Upper };
            Assert.Equal("ABC-1", format.Format("abc-1"));
        }

        [Fact]
        public void MaskFormatFillsThePlaceholders()
        {
            KDMaskFormat format = new KDMaskFormat { Mask = "(###) ###-####" };
            Assert.Equal("(555) 123-4567", format.Format("5551234567"));
            Assert.Equal("(555) 12_-____", format.Format("55512"));
        }

        [Fact]
        public void GeneralFormatUsesFormatStringSections()
        {
            KDGeneralFormat format = new KDGeneralFormat { FormatString = "#,##0.00;-#,##0.00;\"\"" };
            Assert.Equal("-1,234.50", format.Format(-1234.5));
            Assert.Equal("", format.Format(0));
        }

        [Fact]
        public void ScientCountFormatShowsExponent()
        {
            KDScientCountFormat format = new KDScientCountFormat { FormatString = "0.00E+00" };
            Assert.Equal("1.23E+04", format.Format(12345));
        }

        [Fact]
        public void AccountFormatShowsSymbolAndDashForZero()
        {
            KDAccountFormat format = new KDAccountFormat { ShowCurrencySymbol = true, CurrencySymbol = "$", DecimalPlaces = 2 };
            Assert.Equal("$1,234.50", format.Format(1234.5));
            Assert.Equal("$-   ", format.Format(0));
        }

        [Fact]
        public void ChnCellTypePaintsCapitalAmount()
        {
            ShownChn cellType = new ShownChn { ToUpper = true, DecimalPlaces = 2 };
            Paint(cellType, 1005.067);
            Assert.Equal("壹仟零伍元零柒分", cellType.Shown);
            Paint(cellType, 100020000.5);
            Assert.Equal("壹亿零贰万元伍角整", cellType.Shown);
        }

        [Fact]
        public void MultilingualCellTypePaintsTheLanguageEntry()
        {
            ShownMultilingual cellType = new ShownMultilingual { LCID = 2052 };
            Paint(cellType, "{\"1033\":\"Total\",\"2052\":\"合计\"}");
            Assert.Equal("合计", cellType.Shown);
        }

        [Fact]
        public void AccountCellTypeSettingsSurviveSerializeAndDeserialize()
        {
            KDAccountCellType saved = new KDAccountCellType { ShowCurrencySymbol = true, CurrencySymbol = "$", DecimalPlaces = 3, NegativeRed = true };
            StringWriter text = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(text);
            writer.WriteStartElement("CellType");
            saved.Serialize(writer);
            writer.WriteEndElement();
            XmlDocument document = new XmlDocument();
            document.LoadXml(text.ToString());
            XmlNodeReader reader = new XmlNodeReader(document.DocumentElement);
            reader.Read();
            KDAccountCellType loaded = new KDAccountCellType();
            Assert.True(loaded.Deserialize(reader));
            Assert.Equal("$1,234.500", loaded.Format(1234.5));
            Assert.True(loaded.NegativeRed);
        }

        private static void Paint(FarPoint.Win.Spread.CellType.BaseCellType cellType, object value)
        {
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
