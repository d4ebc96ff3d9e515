// Stand-in for the FarPoint grid's style info: the appearance settings of a cell, row, column or sheet; unset ones fall back.
using System.Drawing;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    public class StyleInfo
    {
        internal Color? backColor;
        internal Color? foreColor;
        internal Font font;
        internal CellHorizontalAlignment? horizontalAlignment;
        internal CellVerticalAlignment? verticalAlignment;
        internal IBorder border;
        internal ICellType cellType;
        internal bool? locked;
        internal NoteStyle? noteStyle;
        internal Size? noteIndicatorSize;

        public StyleInfo()
        {
        }

        /// <summary>
        /// A copy of the settings of another style, a named style included (its name is not copied).
        /// </summary>
        public StyleInfo(StyleInfo style)
        {
            CopyFrom(style);
        }

        internal void CopyFrom(StyleInfo s)
        {
            backColor = s.backColor;
            foreColor = s.foreColor;
            font = s.font;
            horizontalAlignment = s.horizontalAlignment;
            verticalAlignment = s.verticalAlignment;
            border = s.border;
            cellType = s.cellType;
            locked = s.locked;
            noteStyle = s.noteStyle;
            noteIndicatorSize = s.noteIndicatorSize;
            Parent = s.Parent;
        }

        /// <summary>
        /// The name of the named style supplying what this one doesn't set.
        /// </summary>
        public string Parent { get; set; }

        public Color BackColor
        {
            get => backColor ?? Color.Empty;
            set => backColor = value.IsEmpty ? (Color?)null : value;
        }

        public Color ForeColor
        {
            get => foreColor ?? Color.Empty;
            set => foreColor = value.IsEmpty ? (Color?)null : value;
        }

        public Font Font
        {
            get => font;
            set => font = value;
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get => verticalAlignment ?? CellVerticalAlignment.General;
            set => verticalAlignment = value;
        }

        public ICellType CellType
        {
            get => cellType;
            set => cellType = value;
        }

        public bool Locked
        {
            get => locked ?? false;
            set => locked = value;
        }
    }
}
