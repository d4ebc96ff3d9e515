/*
 * Checks print output and print settings. PrintRange is sent to a temp file named in the
 * KDS_PRINT_FILE environment variable, and it must write a sheet line, an orientation line and one
 * tab-separated line for each selected row. InitWorkSheetsPrintSetting must copy a page setting
 * saved under a sample sheet's id to the id of the workbook sheet with the same FName.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Kingdee.BOS.KDS.ServiceFacade.KDServiceClient.Rpt;
using Kingdee.BOS.KDSReportEntity.Entity;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    public class PrintTests
    {
        [Fact]
        public void PrintRangeWritesTheSelectedCells()
        {
            string file = Path.GetTempFileName();
            // The variable is set before printing and cleared in finally, so later tests do not
            // print to this file.
            Environment.SetEnvironmentVariable("KDS_PRINT_FILE", file);
            try
            {
                using (Form form = new Form())
                {
                    KDSWorkBook book = new KDSWorkBook();
                    form.Controls.Add(book);
                    KDSWorkSheet sheet = book.ActiveSheet;
                    sheet.SetValue(0, 0, "outside");
                    sheet.SetValue(1, 1, "a");
                    sheet.SetValue(1, 2, 2.5);
                    sheet.SetValue(2, 2, "d");
                    // The selection starts at B2 and covers two rows by two columns, so A1 is left
                    // out of the output.
                    sheet.AddSelection(1, 1, 2, 2);
                    book.PrintInfo.Orientation = KDPrintOrientation.Landscape;

                    book.PrintRange();

                    string[] lines = File.ReadAllLines(file);
                    Assert.Equal("Sheet: " + sheet.Name, lines[0]);
                    Assert.Contains("Orientation: Landscape", lines[1]);
                    // Row 2 gives "a" and 2.5 joined by a tab. In row 3, B3 is empty, so that line
                    // starts with the tab before "d".
                    Assert.Equal(new[] { "a\t2.5", "\td" }, new[] { lines[2], lines[3] });
                    Assert.Equal(4, lines.Length);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("KDS_PRINT_FILE", null);
                File.Delete(file);
            }
        }

        [Fact]
        public void PrintSettingsAreCopiedFromTheSampleSheet()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = new KDSWorkBook();
                form.Controls.Add(book);
                KDSWorkSheet sheet = book.ActiveSheet;
                EKDReport sample = new EKDReport();
                // The sample sheet has the workbook sheet's FName but a new id, so FName is the
                // only thing that links the two.
                sample.Sheets.Add(new EKDSheet { FName = sheet.FName, FSheetID = Guid.NewGuid() });
                KDSRptServiceProxy proxy = new KDSRptServiceProxy();
                // The setting is stored through the proxy under the sample sheet's id; the check
                // reads it back under the workbook sheet's id.
                proxy.SavePrintPageSetting(sample.Sheets[0].FSheetID.ToString(), "landscape;A4", false);

                book.InitWorkSheetsPrintSetting(sample);

                Assert.Equal("landscape;A4", proxy.LoadPrintPageSetting(sheet.FSheetID.ToString(), false));
            }
        }
    }
}
