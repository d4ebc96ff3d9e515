// Stand-in for the grid's printer: this machine has no print device, so a job is written out as plain text.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace FarPoint.Win.Spread
{
    internal static class PrintWriter
    {
        /// <summary>
        /// Writes the sheet name and page settings (the layout ones are only stated), then each printed row
        /// as its visible cells' text separated by tabs: into PdfStream with PrintToPdf, else to the file
        /// named by KDS_PRINT_FILE, else to standard output. The whole sheet's used area, or
        /// RowStart..RowEnd x ColStart..ColEnd for PrintType.CellRange.
        /// </summary>
        internal static void Print(SheetView sheet)
        {
            PrintInfo info = sheet.PrintInfo;
            bool range = info.PrintType == PrintType.CellRange;
            int rowEnd = range ? info.RowEnd : sheet.NonEmptyRowCount - 1;
            int colStart = range ? info.ColStart : 0;
            int colEnd = range ? info.ColEnd : sheet.NonEmptyColumnCount - 1;
            StringBuilder text = new StringBuilder();
            text.AppendLine("Sheet: " + sheet.SheetName);
            PrintMargin m = info.Margin;
            text.AppendLine("Job: " + info.JobName + "; Paper: " + info.PaperSize?.PaperName + "; Orientation: " + info.Orientation
                + "; Margins: " + string.Join(",", m.Left, m.Top, m.Right, m.Bottom, m.Header, m.Footer) + "; Centering: " + info.Centering
                + "; Page order: " + info.PageOrder + "; Type: " + info.PrintType + "; Headers: column " + info.ShowColumnHeader
                + ", row " + info.ShowRowHeader + "; Title: " + info.ShowTitle + "; Notes: " + info.PrintNotes);
            for (int r = range ? info.RowStart : 0; r <= rowEnd; r++)
            {
                if (sheet.GetRowVisible(r))
                {
                    text.AppendLine(string.Join("\t", Enumerable.Range(colStart, Math.Max(0, colEnd - colStart + 1))
                        .Where(c => sheet.GetColumnVisible(c)).Select(c => sheet.GetText(r, c))));
                }
            }
            string file = Environment.GetEnvironmentVariable("KDS_PRINT_FILE");
            if (info.PrintToPdf)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text.ToString());
                info.PdfStream.Write(bytes, 0, bytes.Length);
            }
            else if (!string.IsNullOrEmpty(file))
            {
                File.WriteAllText(file, text.ToString());
            }
            else
            {
                Console.Out.Write(text);
            }
        }
    }
}
