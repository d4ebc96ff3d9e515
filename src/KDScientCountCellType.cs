/*
 * General cell type that adds only a DecimalPlaces number, 0 after the parameterless constructor;
 * KDScientCountFormat reads and writes it.
 */
using FarPoint.Win.Spread.CellType;
using System;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 科学计数法格式
    /// </summary>
    [Serializable]
    public class KDScientCountCellType : GeneralCellType
    {
        /// <summary>
        /// 小数位数
        /// </summary>
        public int DecimalPlaces { get; set; }

        public KDScientCountCellType()
            : base()
        {

        }

        /// <summary>
        /// Deserialization constructor that hands everything to the base.
        /// </summary>
        protected KDScientCountCellType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
    }
}
