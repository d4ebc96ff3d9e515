/*
 * Percent cell type that keeps the base formatting but replaces validation with its own range
 * check. IsValid accepts empty values and calc errors outright, reads strings through the cell
 * type's Parse and other values through an invariant-culture conversion, and then accepts only
 * results from -9999999.99 to 9999999.99.
 */
using FarPoint.Win.Spread.CellType;

using System;
using System.Linq;
using System.Globalization;
using FarPoint.CalcEngine;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 百分比格式
    /// </summary>
    [Serializable]
    public class KDPercentCellType : PercentCellType
    {
        public KDPercentCellType():base()
        {

        }
        public KDPercentCellType(PercentCellType percentCellType)
            : base(percentCellType)
        {

        }
        /// <summary>
        /// Deserialization constructor; the work is left to the base.
        /// </summary>
        protected KDPercentCellType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// 重写验证函数
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            //参考父类
            double val = 0.0;
            // null, DBNull, an empty string and a CalcError are all valid with no range check.
            if (value == null
                || value == DBNull.Value
                || ((value is string) && (((string)value).Length == 0))
                || (value is CalcError))
                return true;
            if (value is string) // type casting from string
            {
                try
                {
                    // Any exception from Parse or the cast to double marks the value invalid.
                    val = (double)Parse((string)value);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    // The invariant culture ignores the UI culture, so the string form of a
                    // decimal point does not depend on user settings.
                    val = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                catch
                {
                    return false;
                }
            }
            //最大小值扩大范围
            if (val >= -9999999.99 && val <= 9999999.99)
            {
                // Both ends are inclusive: 9999999.99 passes, 10000000 fails.
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Delegates to the base with no change.
        /// </summary>
        public override string Format(object obj)
        {
            return base.Format(obj);
        }

    }
}
