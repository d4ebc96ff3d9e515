/*
 * Wraps a FarPoint ComplexBorderSide and translates its style between the report enum
 * KDSEnums.enumXlBorderSideStyle and the library's ComplexBorderSideStyle. Each constructor builds
 * the wrapped side once, either from a style and colour or from pen-like settings such as colour,
 * width and dash style. The read-only properties then read colour, dash style, draw flag, width
 * and the mapped style straight from it. KDSBorderSide exposes the wrapped object so that KDBorder
 * can compose four sides into a ComplexBorder.
 */
using System;
using Kingdee.BOS.KDSReportCommon.Enums;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDBorderSide
    {
        /// <summary>
        /// The only state; every property reads it, and replacing it through KDSBorderSide changes
        /// what all of them return.
        /// </summary>
        private FarPoint.Win.ComplexBorderSide mBorderSide;

        /// <summary>
        /// No colour is given here, so only the None style is set; KDBorder's internal constructor
        /// uses this for each of its four sides.
        /// </summary>
        public KDBorderSide()
        {
            mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None);
        }
        
        /// <summary>
        /// Colour only; the style is whatever the library's colour constructor assigns.
        /// </summary>
        public KDBorderSide(System.Drawing.Color color)
        {
            mBorderSide = new FarPoint.Win.ComplexBorderSide(color);
        }

        /// <summary>
        /// Maps each enum member to the library style of the same meaning, except that the enum's
        /// MediumDashed becomes MediumDashDash. Any value not listed, such as an integer cast to
        /// the enum, falls to the default case and gives style None while still keeping the colour.
        /// </summary>
        public KDBorderSide(KDSEnums.enumXlBorderSideStyle sideStyle, System.Drawing.Color color)
        {
            switch (sideStyle)
            {
                case KDSEnums.enumXlBorderSideStyle.None:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.Thin:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Thin, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.Dotted:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Dotted, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.Dashed:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Dashed, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.Thick:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Thick, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.Double:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Double, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.Hairline:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Hairline, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.Medium:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Medium, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.MediumDashed:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.MediumDashDash, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.MediumDashDot:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.MediumDashDot, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.MediumDashDotDot:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.MediumDashDotDot, color);
                    break;
                case KDSEnums.enumXlBorderSideStyle.SlantDashDot:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.SlantDashDot, color);
                    break;
                default:
                    mBorderSide = new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None, color);
                    break;
            }
        }

        /// <summary>
        /// Pen-style description: the width and the System.Drawing dash style are passed through
        /// unchanged, with no mapping to the enum styles.
        /// </summary>
        public KDBorderSide(System.Drawing.Color color, int width, System.Drawing.Drawing2D.DashStyle dashStyle)
        {
            mBorderSide = new FarPoint.Win.ComplexBorderSide(color, width, dashStyle);
        }

        /// <summary>
        /// Also takes the draw flag; dashPattern and compoundArray default to null and are handed
        /// on exactly as given.
        /// </summary>
        public KDBorderSide(bool draw, System.Drawing.Color color, int width, System.Drawing.Drawing2D.DashStyle dashStyle, float[] dashPattern = null, float[] compoundArray = null)
        {
            mBorderSide = new FarPoint.Win.ComplexBorderSide(draw, color, width, dashStyle, dashPattern, compoundArray);
        }


        /// <summary>
        /// Gives KDBorder the library object to pass to ComplexBorder; assigning a new side here
        /// does not change any ComplexBorder already built from the old one.
        /// </summary>
        public FarPoint.Win.ComplexBorderSide KDSBorderSide
        {
            set
            {
                mBorderSide = value;
            }
            get
            {
                return mBorderSide;
            }
        }

        /// <summary>
        /// Colour, DashStyle and Draw have no setters; changing them means replacing the whole side
        /// through KDSBorderSide.
        /// </summary>
        public System.Drawing.Color Color
        {
            get
            {
                return mBorderSide.Color;
            }
        }

        
        public System.Drawing.Drawing2D.DashStyle DashStyle
        {
            get
            {
                return mBorderSide.DashStyle;
            }
        }


        public bool Draw
        {
            get
            {
                return mBorderSide.Draw;
            }
        }


        /// <summary>
        /// Reverse of the style constructor: MediumDashDash maps back to MediumDashed, and any
        /// library style not listed is reported as None. Every style the constructor maps therefore
        /// reads back as the same enum member.
        /// </summary>
        public KDSEnums.enumXlBorderSideStyle BorderStyle
        {
            get
            {
                switch (mBorderSide.Style)
                {
                    case FarPoint.Win.ComplexBorderSideStyle.Dashed:
                        return KDSEnums.enumXlBorderSideStyle.Dashed;
                    case FarPoint.Win.ComplexBorderSideStyle.Dotted:
                        return KDSEnums.enumXlBorderSideStyle.Dotted;
                    case FarPoint.Win.ComplexBorderSideStyle.Double:
                        return KDSEnums.enumXlBorderSideStyle.Double;
                    case FarPoint.Win.ComplexBorderSideStyle.Hairline:
                        return KDSEnums.enumXlBorderSideStyle.Hairline;
                    case FarPoint.Win.ComplexBorderSideStyle.Medium:
                        return KDSEnums.enumXlBorderSideStyle.Medium;
                    case FarPoint.Win.ComplexBorderSideStyle.MediumDashDash:
                        return KDSEnums.enumXlBorderSideStyle.MediumDashed;
                    case FarPoint.Win.ComplexBorderSideStyle.MediumDashDot:
                        return KDSEnums.enumXlBorderSideStyle.MediumDashDot;
                    case FarPoint.Win.ComplexBorderSideStyle.MediumDashDotDot:
                        return KDSEnums.enumXlBorderSideStyle.MediumDashDotDot;
                    case FarPoint.Win.ComplexBorderSideStyle.None:
                        return KDSEnums.enumXlBorderSideStyle.None;
                    case FarPoint.Win.ComplexBorderSideStyle.SlantDashDot:
                        return KDSEnums.enumXlBorderSideStyle.SlantDashDot;
                    case FarPoint.Win.ComplexBorderSideStyle.Thick:
                        return KDSEnums.enumXlBorderSideStyle.Thick;
                    case FarPoint.Win.ComplexBorderSideStyle.Thin:
                        return KDSEnums.enumXlBorderSideStyle.Thin;
                    default:
                        return KDSEnums.enumXlBorderSideStyle.None;
                }
            }
        }

        /// <summary>
        /// Width comes from the wrapped side, not from the enum style, so it reports only what the
        /// library stored.
        /// </summary>
        public int BorderWidth
        {
            get
            {
                return mBorderSide.Width;

            }
        }
    }

}
