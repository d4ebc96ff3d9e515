// Stand-in for the grid's border side: the line's style, colour, width and dash.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace FarPoint.Win
{
    [Serializable]
    public class ComplexBorderSide
    {
        // Width and dash of each style, in the order of ComplexBorderSideStyle.
        private static readonly int[] Widths = { 0, 1, 1, 2, 1, 2, 2, 2, 2, 3, 3, 3 };
        private static readonly DashStyle[] Dashes =
        {
            DashStyle.Solid, DashStyle.Solid, DashStyle.Dot, DashStyle.Dot, DashStyle.Dash, DashStyle.Solid,
            DashStyle.Dash, DashStyle.DashDot, DashStyle.DashDotDot, DashStyle.DashDot, DashStyle.Solid, DashStyle.Solid
        };

        /// <summary>
        /// A thin solid line of the colour.
        /// </summary>
        public ComplexBorderSide(Color color)
            : this(ComplexBorderSideStyle.Thin, color)
        {
        }

        public ComplexBorderSide(ComplexBorderSideStyle complexBorderSideStyle)
            : this(complexBorderSideStyle, Color.Black)
        {
        }

        public ComplexBorderSide(ComplexBorderSideStyle complexBorderSideStyle, Color color)
        {
            Style = complexBorderSideStyle;
            Color = color;
            Width = Widths[(int)complexBorderSideStyle];
            DashStyle = Dashes[(int)complexBorderSideStyle];
            Draw = complexBorderSideStyle != ComplexBorderSideStyle.None;
        }

        public ComplexBorderSide(Color color, int width, DashStyle dashStyle)
            : this(true, color, width, dashStyle, null, null)
        {
        }

        /// <summary>
        /// The style is Double for a compound array of two bands, else the one drawn with this width and dash
        /// (Thin for other drawn lines, None for no line).
        /// </summary>
        public ComplexBorderSide(bool draw, Color color, int width, DashStyle dashStyle, float[] dashPattern, float[] compoundArray)
        {
            Draw = draw && width > 0;
            Color = color;
            Width = width;
            DashStyle = dashStyle;
            int style = Enumerable.Range(0, Widths.Length).FirstOrDefault(i => Widths[i] == width && Dashes[i] == dashStyle);
            Style = !Draw ? ComplexBorderSideStyle.None : compoundArray != null && compoundArray.Length == 4 ? ComplexBorderSideStyle.Double
                : style > 0 ? (ComplexBorderSideStyle)style : ComplexBorderSideStyle.Thin;
        }

        public Color Color { get; private set; }
        public DashStyle DashStyle { get; private set; }
        public bool Draw { get; private set; }
        public ComplexBorderSideStyle Style { get; private set; }
        public int Width { get; private set; }
    }
}
