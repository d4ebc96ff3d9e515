// Stand-in for the grid's Excel import and export: hands the sheets to the NPOI package.
using System;
using System.Collections.Generic;
using System.IO;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace FarPoint.Excel
{
    internal static class ExcelIO
    {
        /// <summary>
        /// Writes every sheet's values, formulas (with their last result), number formats and spans;
        /// .xlsx with UseOOXMLFormat, else .xls. The stream stays open.
        /// </summary>
        internal static bool Save(SheetViewCollection sheets, Stream stream, ExcelSaveFlags flags)
        {
            // Of the save flags only UseOOXMLFormat has an effect here; SaveCustomColumnHeaders
            // writes no header rows, as FarPoint's export does when given it.
            IWorkbook book = flags == ExcelSaveFlags.UseOOXMLFormat ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            foreach (SheetView sheet in sheets)
            {
                book.CreateSheet(sheet.SheetName);
            }
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            for (int i = 0; i < sheets.Count; i++)
            {
                SheetView sheet = sheets[i];
                ISheet target = book.GetSheetAt(i);
                // Fonts, colours, borders, alignment, column widths and row heights are not
                // written here, whereas FarPoint's own Excel export keeps the sheet's look.
                for (int r = 0; r < sheet.NonEmptyRowCount; r++)
                {
                    IRow row = target.CreateRow(r);
                    for (int c = 0; c < sheet.NonEmptyColumnCount; c++)
                    {
                        Cell source = sheet.Cells[r, c];
                        if (source.RowSpan > 1 || source.ColumnSpan > 1)
                        {
                            target.AddMergedRegion(new CellRangeAddress(r, r + source.RowSpan - 1, c, c + source.ColumnSpan - 1));
                        }
                        object value = sheet.GetValue(r, c);
                        string formula = sheet.GetFormula(r, c);
                        if (value == null && string.IsNullOrEmpty(formula))
                        {
                            continue;
                        }
                        ICell cell = row.CreateCell(c);
                        if (!string.IsNullOrEmpty(formula))
                        {
                            try
                            {
                                cell.SetCellFormula(formula.TrimStart('='));
                            }
                            catch (FormulaParseException)
                            {
                            }
                        }
                        SetValue(cell, value);
                        string format = FormatOf(source.CellType) ?? (value is DateTime ? "yyyy-mm-dd" : null);
                        if (format != null)
                        {
                            if (!styles.TryGetValue(format, out ICellStyle style))
                            {
                                style = book.CreateCellStyle();
                                style.DataFormat = book.CreateDataFormat().GetFormat(format);
                                styles[format] = style;
                            }
                            cell.CellStyle = style;
                        }
                    }
                }
            }
            book.Write(stream, true);
            return true;
        }

        private static void SetValue(ICell cell, object value)
        {
            if (value is bool b)
            {
                cell.SetCellValue(b);
            }
            else if (value is DateTime d)
            {
                cell.SetCellValue(d);
            }
            else if (value is IConvertible && !(value is string) && !(value is char))
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else if (value != null)
            {
                cell.SetCellValue(value.ToString());
            }
        }

        /// <summary>The Excel number format showing what the cell type shows; null for General.</summary>
        private static string FormatOf(ICellType type)
        {
            switch (type)
            {
                case GeneralCellType g:
                    return string.IsNullOrEmpty(g.FormatString) ? null : g.FormatString;
                case NumberCellType n:
                    return Digits(n.ShowSeparator, n.DecimalPlaces);
                case PercentCellType p:
                    return Digits(p.ShowSeparator, p.DecimalPlaces) + "%";
                case CurrencyCellType m:
                    return "\"" + m.CurrencySymbol + "\"" + Digits(m.ShowSeparator, m.DecimalPlaces);
                case DateTimeCellType t:
                    return string.IsNullOrEmpty(t.UserDefinedFormat) ? "yyyy-mm-dd" : t.UserDefinedFormat;
                case TextCellType _:
                    return "@";
            }
            return null;
        }

        private static string Digits(bool separator, int decimals)
        {
            return (separator ? "#,##0" : "0") + (decimals > 0 ? "." + new string('0', decimals) : "");
        }

        internal static void Open(FpSpread spread, string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                Open(spread, stream);
            }
        }

        /// <summary>
        /// Replaces the spread's sheets with those of an .xls or .xlsx stream: values, number formats,
        /// spans and formulas (DecodeFormula, the only flag, is always in force).
        /// </summary>
        internal static void Open(FpSpread spread, Stream stream)
        {
            IWorkbook book = WorkbookFactory.Create(stream);
            List<Tuple<SheetView, ICell>> formulas = new List<Tuple<SheetView, ICell>>();
            // The workbook's fonts, colours, borders, column widths and row heights are dropped
            // here, unlike FarPoint's import, which applies them to the sheets.
            spread.Sheets.Clear();
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                ISheet source = book.GetSheetAt(i);
                SheetView sheet = new SheetView(source.SheetName);
                sheet.RowCount = Math.Max(sheet.RowCount, source.LastRowNum + 1);
                foreach (IRow row in source)
                {
                    sheet.ColumnCount = Math.Max(sheet.ColumnCount, row.LastCellNum);
                    foreach (ICell cell in row)
                    {
                        CellType kind = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                        object value = kind == CellType.Numeric ? (DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue)
                            : kind == CellType.String ? cell.StringCellValue
                            : kind == CellType.Boolean ? (object)cell.BooleanCellValue : null;
                        sheet.SetValue(cell.RowIndex, cell.ColumnIndex, value);
                        string format = cell.CellStyle.GetDataFormatString();
                        if (format == "@")
                        {
                            sheet.Cells[cell.RowIndex, cell.ColumnIndex].CellType = new TextCellType();
                        }
                        else if (format != "General" && kind == CellType.Numeric && !(value is DateTime))
                        {
                            sheet.Cells[cell.RowIndex, cell.ColumnIndex].CellType = new GeneralCellType { FormatString = format };
                        }
                        if (cell.CellType == CellType.Formula)
                        {
                            formulas.Add(Tuple.Create(sheet, cell));
                        }
                    }
                }
                for (int k = 0; k < source.NumMergedRegions; k++)
                {
                    CellRangeAddress span = source.GetMergedRegion(k);
                    sheet.AddSpanCell(span.FirstRow, span.FirstColumn, span.LastRow - span.FirstRow + 1, span.LastColumn - span.FirstColumn + 1);
                }
                spread.Sheets.Add(sheet);
            }
            // set once every sheet is in, so formulas reaching other sheets find them
            foreach (Tuple<SheetView, ICell> f in formulas)
            {
                f.Item1.SetFormula(f.Item2.RowIndex, f.Item2.ColumnIndex, f.Item2.CellFormula);
            }
        }
    }
}
