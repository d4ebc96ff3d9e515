/*
 * Adapts a Spread NumberCellType to KDBaseFormat and sets its accepted range to plus or minus
 * 9.99999999999999E+12 whenever a wrapper is constructed. Most properties forward directly to the
 * cell type. KDNumberNegativeFormat translates between Spread's NegativeFormat and the report's
 * enumXlNumNegativeFormat. IsValid widens the cell type's check to accept calculation engine
 * errors, and Clone pairs a new wrapper with the cell type's own Clone result.
 */
using System;

using FarPoint.CalcEngine;

using FarPoint.Win.Spread.CellType;

using Kingdee.BOS.KDSReportCommon.Enums;



namespace Kingdee.BOS.WinForm.KDS20Lib

{

    [Serializable]

    public class KDNumberFormat : KDBaseFormat

    {

        private NumberCellType numCellType;

        public KDNumberFormat()

        {

            numCellType = new NumberCellType();

            // Both constructors set this range, so it applies alike to a new cell type and to one
            // passed in. MaximumValue and MinimumValue can change it afterwards.
            numCellType.MaximumValue = 9.99999999999999E+12;

            numCellType.MinimumValue = -9.99999999999999E+12;
        }

        public KDNumberFormat(NumberCellType cellType)

        {

            // The given cell type is kept by reference and its range is overwritten, so the
            // caller's object loses any limits it had.
            numCellType = cellType;

            numCellType.MaximumValue = 9.99999999999999E+12;

            numCellType.MinimumValue = -9.99999999999999E+12;
        }

        internal NumberCellType KDSNumberCellType

        {

            get { return numCellType; }

            set { numCellType = value; }

        }

        //小数位
        public int DecimalPlaces
        {
            // This and the other plain properties forward to the cell type without checks. Any
            // range rules are the cell type's.
            get { return numCellType.DecimalPlaces; }
            set { numCellType.DecimalPlaces = value; }

        }

        //小数分隔法
        public string DecimalSeparator
        {
            get { return numCellType.DecimalSeparator; }
            set { numCellType.DecimalSeparator = value; }

        }

        //返回或设置一个布尔值指示 Number 单元格的数据模型是否使用固定的小数点数。
        //属性值True 使用固定点/小数数据模型。
        //False 使用浮点数据模型。

        public bool FixedPoint
        {
            get { return numCellType.FixedPoint; }
            set { numCellType.FixedPoint = value; }

        }
        //允许输入的最大数值
        public double MaximumValue
        {
            get { return numCellType.MaximumValue; }
            set { numCellType.MaximumValue = value; }

        }
        //允许输入的最小数值
        public double MinimumValue
        {
            get { return numCellType.MinimumValue; }
            set { numCellType.MinimumValue = value; }

        }

        //负的数字的格式
        public KDSEnums.enumXlNumNegativeFormat KDNumberNegativeFormat
        {
            get
            {

                NegativeFormat negativeFormat = numCellType.NegativeFormat;

                // Subtracting NegativeFormat.None turns the Spread value into its offset from
                // None, so each case picks a report value by declaration position: offset 0 gives
                // Format0 and offset 3 gives Format3. Offsets outside 0 to 5 fall to the default
                // and read as Format0.
                switch (negativeFormat - NegativeFormat.None)
                {

                    case 0:

                        return KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat0;

                    case 1:

                        return KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat1;

                    case 2:

                        return KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat2;

                    case 3:

                        return KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat3;

                    case 4:

                        return KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat4;

                    case 5:

                        return KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat5;

                    default:

                        return KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat0;

                }

            }

            set
            {

                // The setter picks Spread values by name rather than by offset. Any value outside
                // the six cases returns without changing the cell type.
                switch (value)
                {

                    case KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat0:

                        this.numCellType.NegativeFormat = NegativeFormat.None;

                        return;



                    case KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat1:

                        this.numCellType.NegativeFormat = NegativeFormat.Parentheses;

                        return;



                    case KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat3:

                        this.numCellType.NegativeFormat = NegativeFormat.Symbol;

                        return;



                    case KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat2:

                        this.numCellType.NegativeFormat = NegativeFormat.Sign;

                        return;



                    case KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat5:

                        this.numCellType.NegativeFormat = NegativeFormat.SymbolSign;

                        return;



                    case KDSEnums.enumXlNumNegativeFormat.enumXlNumNegativeFormat4:

                        this.numCellType.NegativeFormat = NegativeFormat.SignSymbol;

                        return;

                    default:

                        return;

                }

            }

        }
        //负值是否显示成红色
        public bool NegativeRed
        {
            get { return numCellType.NegativeRed; }
            set { numCellType.NegativeRed = value; }

        }
        //超出重叠的字符
        public char OverflowCharacter
        {
            get { return numCellType.OverflowCharacter; }
            set { numCellType.OverflowCharacter = value; }

        }
        //分隔符
        public string Separator
        {
            get { return numCellType.Separator; }
            set { numCellType.Separator = value; }

        }
        //布尔值确定一位分隔符是否数字值内的列表显示数值。
        public bool ShowSeparator
        {
            get { return numCellType.ShowSeparator; }
            set { numCellType.ShowSeparator = value; }

        }
        //微调到边界值时是否循环
        public bool SpinWrap
        {
            get { return numCellType.SpinWrap; }
            set { numCellType.SpinWrap = value; }

        }

        public override bool WordWrap
        {
            get { return numCellType.WordWrap; }
            set { numCellType.WordWrap = value; }


        }
        /// <summary>
        /// 创建与你的特定类型相同类型的新对象作为该示例。
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The cloned cell type goes through the wrapping constructor, which sets its range to
            // the fixed limits again.
            return new KDNumberFormat((NumberCellType)numCellType.Clone());
        }
        /// <summary>
        /// 格式化该对象
        /// </summary>
        /// <param name="obj">需要格式化的对象</param>
        /// <returns>表示该对象的字符串</returns>
        public override string Format(object obj)
        {
            return numCellType.Format(obj);
        }
        /// <summary>
        /// 指定该值是否为有效值
        /// </summary>
        /// <param name="value">要检查的值</param>
        /// <returns>有效值返回true</returns>
        public override bool IsValid(object value)
        {
            // A FarPoint.CalcEngine.CalcError value counts as valid even when the cell type
            // rejects it, so error results are not treated as invalid input.
            return numCellType.IsValid(value) || value is CalcError;
        }

    }

}
