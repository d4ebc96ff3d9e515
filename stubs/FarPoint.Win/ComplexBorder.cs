// Stand-in for the grid's cell border with a line per side.
using System;

namespace FarPoint.Win
{
    [Serializable]
    public class ComplexBorder : IBorder
    {
        /// <summary>
        /// A null side has no line.
        /// </summary>
        public ComplexBorder(ComplexBorderSide left, ComplexBorderSide top, ComplexBorderSide right, ComplexBorderSide bottom)
        {
            Left = left ?? new ComplexBorderSide(ComplexBorderSideStyle.None);
            Top = top ?? new ComplexBorderSide(ComplexBorderSideStyle.None);
            Right = right ?? new ComplexBorderSide(ComplexBorderSideStyle.None);
            Bottom = bottom ?? new ComplexBorderSide(ComplexBorderSideStyle.None);
        }

        public ComplexBorderSide Bottom { get; private set; }
        public ComplexBorderSide Left { get; private set; }
        public ComplexBorderSide Right { get; private set; }
        public ComplexBorderSide Top { get; private set; }
    }
}
