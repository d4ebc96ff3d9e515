/*
 * Named styles are built in code and added to the workbook, or loaded through InitKDSStyle, and
 * cells are assigned to them through the StyleName cell property. The checks read the fonts and
 * colors that cells report. A color set on a cell itself wins over its named style, and removing a
 * style removes its look from the cells that used it. InitKDSStyle replaces the workbook's whole
 * set of named styles. It accepts cell assignments either as a list of entries that end in the
 * style name or as a map from each style name to ranges.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Kingdee.BOS.WinForm.KDS20Lib;
using Newtonsoft.Json;
using Xunit;

namespace KDS20Lib.Tests
{
    /// <summary>
    /// Named styles added to a workbook, given to cells by name, and loaded from zipped JSON.
    /// </summary>
    public class NamedStyleTests
    {
        /// <summary>
        /// Builds one "row:column" key for each cell of the block, each mapped to the same style
        /// name, and sends the whole map in a single call. For example, row 0, column 0, one row by
        /// two columns gives the keys "0:0" and "0:1".
        /// </summary>
        private static void SetStyleName(KDSWorkSheet sheet, int row, int column, int rowCount, int columnCount, string name)
        {
            var names = new Dictionary<string, object>();
            for (int i = row; i < row + rowCount; i++)
            {
                for (int j = column; j < column + columnCount; j++)
                {
                    names[string.Format("{0}:{1}", i, j)] = name;
                }
            }
            sheet.SetCellRangePerperty(row, column, rowCount, columnCount, "StyleName", names);
        }

        [Fact]
        public void CellsTakeTheirNamedStyle()
        {
            Host.Run((book, sheet) =>
            {
                // The count is taken first so that the checks do not depend on how many named
                // styles a new workbook starts with.
                int count = book.NamedStyles.Count;
                KDNamedStyle head = new KDNamedStyle { Name = "Head", Font = new Font(FontFamily.GenericSerif, 14f, FontStyle.Bold), ForeColor = Color.Red, BackColor = Color.Yellow };
                KDNamedStyle total = new KDNamedStyle { Name = "Total", BackColor = Color.Green };
                book.NamedStyles.Add(head);
                book.NamedStyles.Add(total);
                Assert.Equal(count + 2, book.NamedStyles.Count);
                SetStyleName(sheet, 0, 0, 1, 2, "Head");
                SetStyleName(sheet, 1, 0, 1, 1, "Total");
                // An empty style name gives A3 no style, so its back color stays Color.Empty.
                SetStyleName(sheet, 2, 0, 1, 1, "");
                // B1 uses the Head style but gets its own back color afterwards; the cell's blue
                // wins, while its fore color still comes from Head.
                sheet.GetRange("B1").BackColor = Color.Blue;

                KDRange a1 = sheet.GetRange("A1");
                Assert.True(a1.Font.Bold);
                Assert.Equal(14f, a1.Font.Size);
                Assert.Equal(Color.Red, a1.ForeColor);
                Assert.Equal(Color.Yellow, a1.BackColor);
                Assert.Equal(Color.Red, sheet.GetRange("B1").ForeColor);
                Assert.Equal(Color.Blue, sheet.GetRange("B1").BackColor);
                Assert.Equal(Color.Green, sheet.GetRange("A2").BackColor);
                Assert.Equal(Color.Empty, sheet.GetRange("A3").BackColor);

                // Removing the style changes A1 straight away: the same KDRange now reports no
                // back color and a font that is not bold.
                book.NamedStyles.Remove(head);
                Assert.Equal(count + 1, book.NamedStyles.Count);
                Assert.Equal(Color.Empty, a1.BackColor);
                Assert.False(a1.Font.Bold);
            });
        }

        [Fact]
        public void InitKDSStyleReadsBothCellStyleShapes()
        {
            // The first style's font is written with FontConverter in invariant form, and the
            // second style starts with an XML declaration; the checks expect both forms to load.
            string[] styles =
            {
                "<Style Name=\"Head\" BackColor=\"Yellow\" ForeColor=\"Red\" Font=\"" + new FontConverter().ConvertToInvariantString(new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Italic)) + "\" />",
                "<?xml version=\"1.0\"?><Style Name=\"Total\" BackColor=\"Green\" />",
            };
            // Named styles are supplied as pairs of a name and its XML text.
            object namedStyles = new[] { new object[] { "Head", styles[0] }, new object[] { "Total", styles[1] } };
            object byCell = new[] { new object[] { 0, 1, 1, "Head" }, new object[] { 0, 60, 1, "Head" } };
            object byName = new Dictionary<string, Dictionary<int, object[]>>
            {
                { "Total", new Dictionary<int, object[]> { { 0, new object[] { new { StartRow = 3, StartColumn = 0, EndRow = 4, EndColumn = 1 } } } } },
            };
            Host.Run((book, sheet) =>
            {
                // Money is added before loading, and the check below shows it is gone, so
                // InitKDSStyle replaces the named styles rather than adding to them.
                book.NamedStyles.Add(new KDNamedStyle { Name = "Money" });
                book.InitKDSStyle(Zip(new[] { namedStyles, byCell }));
                Assert.Equal(new[] { "Head", "Total" }, book.NamedStyles.Cast<KDNamedStyle>().Select(style => style.Name));
                KDRange b2 = sheet.GetRange("B2");
                Assert.True(b2.Font.Italic);
                Assert.Equal(Color.Red, b2.ForeColor);
                Assert.Equal(Color.Yellow, b2.BackColor);
                Assert.Equal(Color.Empty, sheet.GetRange("B3").BackColor);

                // The ranges include their end row and end column. Rows 3 to 4 and columns 0 to 1
                // cover A4:B5, so B5 and A4 turn green and C5, in column 2, does not.
                book.InitKDSStyle(Zip(new[] { namedStyles, byName }));
                Assert.Equal(Color.Green, sheet.GetRange("B5").BackColor);
                Assert.Equal(Color.Green, sheet.GetRange("A4").BackColor);
                Assert.Equal(Color.Empty, sheet.GetRange("C5").BackColor);

                // With no cell assignments at all, B2 keeps the yellow of Head from the first
                // load.
                book.InitKDSStyle(Zip(new[] { namedStyles }));
                Assert.Equal(Color.Yellow, b2.BackColor);
            });
        }

        /// <summary>
        /// Serializes the object to JSON, encodes it as UTF-8 and gzips it in memory. ToArray is
        /// called after the using block because the gzip footer is written only when the GZipStream
        /// is disposed; MemoryStream.ToArray still works on the closed stream.
        /// </summary>
        private static byte[] Zip(object json)
        {
            MemoryStream zipped = new MemoryStream();
            using (GZipStream zip = new GZipStream(zipped, CompressionMode.Compress))
            {
                byte[] text = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(json));
                zip.Write(text, 0, text.Length);
            }
            return zipped.ToArray();
        }
    }
}
