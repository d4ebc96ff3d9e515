// Stand-in for the FarPoint grid's print settings: what to print and how (the printing itself is another issue's).
using System.Drawing.Printing;
using System.IO;

namespace FarPoint.Win.Spread
{
    public class PrintInfo
    {
        public PrintInfo() { }
        public int ColEnd { get; set; }
        public int ColStart { get; set; }
        public string JobName { get; set; }
        public PaperSize PaperSize { get; set; }
        public MemoryStream PdfStream { get; set; }
        public PdfWriteTo PdfWriteTo { get; set; }
        public bool Preview { get; set; }
        public bool PrintToPdf { get; set; }
        public PrintType PrintType { get; set; }
        public int RepeatColEnd { get; set; }
        public int RepeatRowEnd { get; set; }
        public int RowEnd { get; set; }
        public int RowStart { get; set; }
        public bool ShowColor { get; set; }
        public PrintHeader ShowColumnHeader { get; set; }
        public bool ShowPrintDialog { get; set; }
        public PrintHeader ShowRowHeader { get; set; }
    }

    public class PrintMargin
    {
        public PrintMargin() { }
        public PrintMargin(int left, int top, int right, int bottom, int header, int footer) { }
        public int Bottom { get; set; }
        public int Footer { get; set; }
        public int Header { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
    }
}
