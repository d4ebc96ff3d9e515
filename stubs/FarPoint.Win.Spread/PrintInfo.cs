// Stand-in for the FarPoint grid's print settings: what to print and how (the printing itself is another issue's).
using System.Drawing.Printing;
using System.IO;

namespace FarPoint.Win.Spread
{
    public class PrintInfo
    {
        public int ColEnd { get; set; }
        public int ColStart { get; set; }
        public string JobName { get; set; }
        public PaperSize PaperSize { get; set; } = new PaperSize("A4", 827, 1169);
        public MemoryStream PdfStream { get; set; }
        public PdfWriteTo PdfWriteTo { get; set; }
        public bool Preview { get; set; }
        public bool PrintToPdf { get; set; }
        public PrintType PrintType { get; set; }
        public int RepeatColEnd { get; set; }
        public int RepeatRowEnd { get; set; }
        public int RowEnd { get; set; }
        public int RowStart { get; set; }
        public bool ShowColor { get; set; } = true;
        public PrintHeader ShowColumnHeader { get; set; }
        public bool ShowPrintDialog { get; set; }
        public PrintHeader ShowRowHeader { get; set; }
        public PrintTitle ShowTitle { get; set; }
        public PrintNotes PrintNotes { get; set; }
        public PrintOrientation Orientation { get; set; }
        public PrintPageOrder PageOrder { get; set; }
        public Centering Centering { get; set; }
        public PrintMargin Margin { get; set; } = new PrintMargin();
    }

    public class PrintMargin
    {
        public PrintMargin()
        {
        }

        public PrintMargin(int left, int top, int right, int bottom, int header, int footer)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            Header = header;
            Footer = footer;
        }

        public int Bottom { get; set; }
        public int Footer { get; set; }
        public int Header { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
    }
}
