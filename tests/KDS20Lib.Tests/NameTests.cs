/*
 * Checks the names a sheet keeps and the sheet settings stored in them. KDNames adds entries,
 * finds them by index or by name, refuses a duplicate name, can create an entry during lookup,
 * enumerates in the order entries were added, exports through ToKDNames and deletes entries. FYear
 * and FCycleID are written to the sheet's names as text. InitWorkSheets copies settings onto
 * existing sheets whose names match, from either a list of EKDSheet entries or another workbook's
 * sheets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kingdee.BOS;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.KDSReportEntity.Entity;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    public class NameTests
    {
        [Fact]
        public void NamesKeepTheirEntriesInOrderAndExport()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = new KDSWorkBook();
                form.Controls.Add(book);
                KDNames names = book.ActiveSheet.Names;
                // The names are cleared first so that every count below starts from zero, whatever
                // a new sheet already holds.
                names.ClearAll();
                names.Add("Total", "=Sheet1!$A$1", true);
                names.Add("Rate", 0.5, false);
                // Adding a name that already exists throws ArgumentException, and the count stays
                // at 2.
                Assert.Throws<ArgumentException>(() => names.Add("Total", "B2", true));
                Assert.Equal(2, names.Count);
                Assert.Equal("Rate", names[1].Name);
                // A value that is not a string is kept as text, so 0.5 reads back as "0.5".
                Assert.Equal("0.5", names["Rate"].RefersTo);
                Assert.True(names["Total"].Visible);
                // Looking up a missing name without the second argument returns null and does not
                // throw.
                Assert.Null(names["None"]);
                // With true as the second argument, the lookup creates the missing entry with an
                // empty RefersTo, so Count rises to 3.
                Assert.Equal("", names["Blank", true].RefersTo);
                Assert.Equal(3, names.Count);
                List<string> seen = new List<string>();
                foreach (KDName name in names)
                {
                    seen.Add(name.Name);
                }
                // Entries are enumerated in the order they were added, not in alphabetical order.
                Assert.Equal(new[] { "Total", "Rate", "Blank" }, seen);
                var exported = names.ToKDNames();
                Assert.Equal("=Sheet1!$A$1", exported["Total"].RefersTo);
                // Rate was added with false as its third argument and is exported as Hidden, while
                // Total was added with true and reads as Visible.
                Assert.True(exported["Rate"].Hidden);
                Assert.True(names["Rate"].Delete());
                Assert.Null(names["Rate"]);
                Assert.Equal(2, names.Count);
                // Delete returns true and removes the entry, and later entries move down: Blank
                // goes from index 2 to index 1.
                Assert.Equal("Blank", names[1].Name);
                Assert.False(names.ToKDNames().ContainsKey("Rate"));
                names.ClearAll();
                Assert.Equal(0, names.Count);
                Assert.Empty(names.ToKDNames());
            }
        }

        [Fact]
        public void SheetPropertiesAreKeptInNames()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = new KDSWorkBook();
                form.Controls.Add(book);
                KDSWorkSheet sheet = book.ActiveSheet;
                // A fresh sheet reports 1899 for FYear before anything sets it.
                Assert.Equal(1899, sheet.FYear);
                sheet.FYear = 2024;
                sheet.FCycleID = (KDSEnums.enuCycle)3;
                // Both settings become name entries whose RefersTo is the value as text, and the
                // enum is stored as its number, "3".
                Assert.Equal(new[] { "2024", "3" }, new[] { sheet.Names["FYear"].RefersTo, sheet.Names["FCycleID"].RefersTo });
                Assert.Equal(2024, sheet.FYear);
                Assert.Equal((KDSEnums.enuCycle)3, sheet.FCycleID);
            }
        }

        [Fact]
        public void InitWorkSheetsMatchesSheetsByName()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = new KDSWorkBook();
                form.Controls.Add(book);
                book.InsertEmptySheet();
                Assert.Equal(2, book.Sheets.Count);
                KDSWorkSheet first = book.Sheets[0];
                KDSWorkSheet second = book.Sheets[1];
                Guid id = Guid.NewGuid();
                Guid other = second.FSheetID;
                // The first entry's name differs from the first sheet's name only in case and in
                // surrounding spaces, and it still applies to that sheet. The second entry has the
                // same name but does not replace the id, so the first match wins.
                book.InitWorkSheets(new Context(), new List<EKDSheet>
                {
                    new EKDSheet { FName = " " + first.Name.ToUpper() + " ", FSheetID = id, FSheetType = (KDSEnums.enuSheetType)1, FIsVisible = true, FIsLocked = true },
                    new EKDSheet { FName = first.Name, FSheetID = Guid.NewGuid() },
                });
                Assert.Equal(id, first.FSheetID);
                Assert.Equal((KDSEnums.enuSheetType)1, first.FSheetType);
                Assert.True(first.IsLocked);
                // The second sheet matches no entry, so it keeps its own id.
                Assert.Equal(other, second.FSheetID);

                KDSWorkBook source = new KDSWorkBook();
                form.Controls.Add(source);
                // The source sheet's name is the lower-case form of the second sheet's name, so
                // the overload that takes a sheets collection also matches names regardless of
                // case and leaves the first sheet as it was.
                source.Sheets.RenameSheet("Sheet1", second.Name.ToLower());
                source.ActiveSheet.FSheetType = (KDSEnums.enuSheetType)3;
                book.InitWorkSheets(source.Sheets);
                Assert.Equal(source.ActiveSheet.FSheetID, second.FSheetID);
                Assert.Equal((KDSEnums.enuSheetType)3, second.FSheetType);
                Assert.Equal(id, first.FSheetID);
            }
        }
    }
}
