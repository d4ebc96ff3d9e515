/*
 * Pairs four KDBorderSide wrappers with one FarPoint ComplexBorder built from their underlying
 * sides, so a border can be read either as four wrapped sides or as the spreadsheet library's
 * border object. Both constructors hand the sides to ComplexBorder in left, top, right, bottom
 * order, which differs from the order the fields are declared in.
 */
using Kingdee.BOS.KDSReportCommon.Enums;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDBorder
    {
        private FarPoint.Win.ComplexBorder mBorder;

        private KDBorderSide mHorizontalTopBorderSide;
        private KDBorderSide mHorizontalBottomBorderSide;
        private KDBorderSide mVerticalLeftBorderSide;
        private KDBorderSide mVerticalRightBorderSide;

        /// <summary>
        /// Internal default: each side starts as a new KDBorderSide, whose parameterless
        /// constructor sets style None, and the ComplexBorder is built from those same four sides.
        /// </summary>
        internal KDBorder()
        {
            this.mHorizontalTopBorderSide = new KDBorderSide();
            this.mHorizontalBottomBorderSide = new KDBorderSide();
            this.mVerticalLeftBorderSide = new KDBorderSide();
            this.mVerticalRightBorderSide = new KDBorderSide();
            this.mBorder = new FarPoint.Win.ComplexBorder(mVerticalLeftBorderSide.KDSBorderSide, mHorizontalTopBorderSide.KDSBorderSide
                                                        , mVerticalRightBorderSide.KDSBorderSide, mHorizontalBottomBorderSide.KDSBorderSide);
        }

        public KDBorder(KDBorderSide leftBorderSide, KDBorderSide topBorderSide, KDBorderSide rightBorderSide, KDBorderSide bottomBorderSide)
        {
            this.mHorizontalTopBorderSide = topBorderSide;
            this.mHorizontalBottomBorderSide = bottomBorderSide;
            this.mVerticalLeftBorderSide = leftBorderSide;
            this.mVerticalRightBorderSide = rightBorderSide;
            this.mBorder = new FarPoint.Win.ComplexBorder(leftBorderSide.KDSBorderSide, topBorderSide.KDSBorderSide
                                                    , rightBorderSide.KDSBorderSide, bottomBorderSide.KDSBorderSide);
        }

        /// <summary>
        /// Setting KDSBorder or any side property replaces only that one field; nothing here
        /// rebuilds or rereads the other, so the sides and the ComplexBorder match only as a
        /// constructor left them.
        /// </summary>
        public FarPoint.Win.ComplexBorder KDSBorder { get { return mBorder; } set { mBorder = value; } }

        public KDBorderSide KDHorizontalTopBorderSide { get { return mHorizontalTopBorderSide; } set { mHorizontalTopBorderSide = value; } }
        public KDBorderSide KDHorizontalBottomBorderSide { get { return mHorizontalBottomBorderSide; } set { mHorizontalBottomBorderSide = value; } }

        public KDBorderSide KDVerticalLeftBorderSide { get { return mVerticalLeftBorderSide; } set { mVerticalLeftBorderSide = value; } }
        public KDBorderSide KDVerticalRightBorderSide { get { return mVerticalRightBorderSide; } set { mVerticalRightBorderSide = value; } }


    }

}
