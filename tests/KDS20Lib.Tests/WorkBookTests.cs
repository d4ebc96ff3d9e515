using System.Windows.Forms;
using Kingdee.BOS.WinForm.KDS20Lib;
using Xunit;

namespace KDS20Lib.Tests
{
    public class WorkBookTests
    {
        [Fact]
        public void NewWorkBookShowsSheet1AndKeepsValues()
        {
            using (Form form = new Form())
            {
                KDSWorkBook book = new KDSWorkBook();
                form.Controls.Add(book);
                KDSWorkSheet sheet = book.ActiveSheet;
                Assert.Equal("Sheet1", sheet.Name);
                Assert.Equal(50, sheet.RowCount);
                Assert.Equal(50, sheet.ColumnCount);
                sheet.SetValue(1, 2, 42.5);
                Assert.Equal(42.5, sheet.GetRange("C2").Value);
            }
        }
    }
}
