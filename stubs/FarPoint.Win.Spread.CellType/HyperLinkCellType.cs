// Stand-in for the grid's hyperlink cell type: keeps the link, its text and colours.
using System;
using System.Drawing;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class HyperLinkCellType : BaseCellType
    {
        public HyperLinkCellType()
        {
        }

        public string Link { get; set; }
        public Color LinkColor { get; set; }
        public string Text { get; set; }
        public Color VisitedLinkColor { get; set; }
    }
}
