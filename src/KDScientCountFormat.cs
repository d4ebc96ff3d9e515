/*
 * Scientific-notation format that keeps its cell type in the inherited gerCellType field and
 * records its format type in _generalFormatType. DecimalPlaces and the KDScientCountCellType
 * property use the cell type only when gerCellType is a KDScientCountCellType; for any other
 * GeneralCellType their reads return defaults and the DecimalPlaces setter does nothing.
 */
using System;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 科学计数法格式
    /// </summary>
    [Serializable]
    public class KDScientCountFormat : KDGeneralFormat
    {
        public KDScientCountFormat()
        {
            gerCellType = new KDScientCountCellType();
            _generalFormatType = KDGeneralFormatType.ScientifyCounting;
        }
        /// <summary>
        /// The given cell type may be a plain GeneralCellType; the format type is still set to
        /// ScientifyCounting.
        /// </summary>
        public KDScientCountFormat(GeneralCellType cellType)
        {
            gerCellType = cellType;
            _generalFormatType = KDGeneralFormatType.ScientifyCounting;
        }
        /// <summary>
        /// Here the caller picks the format type, which need not be ScientifyCounting.
        /// </summary>
        public KDScientCountFormat(GeneralCellType cellType, KDGeneralFormatType generalFormatType)
        {
            gerCellType = cellType;
            _generalFormatType = generalFormatType;
        }

        /// <summary>
        /// 科学计数格式类型
        /// </summary>
        internal KDScientCountCellType KDScientCountCellType
        {
            get
            {
                if (gerCellType is KDScientCountCellType)
                {
                    return (KDScientCountCellType)gerCellType;
                }
                else
                {
                    // A new, unattached instance on each read; changes to it do not reach
                    // gerCellType.
                    return new KDScientCountCellType();
                }
            }
            set
            {
                // Replaces the cell type, so DecimalPlaces then follows the new object.
                gerCellType = value;
            }
        }
        
        /// <summary>
        /// 小数位数
        /// </summary>
        public int DecimalPlaces
        {
            get
            {
                if (gerCellType is KDScientCountCellType)
                {
                    return ((KDScientCountCellType)gerCellType).DecimalPlaces;
                }
                else
                {
                    // A non-scientific cell type reads as 2 places, while a new
                    // KDScientCountCellType starts at 0.
                    return 2;
                }
            }
            set
            {
                // For any other cell type the value is discarded and later reads still return 2.
                if (gerCellType is KDScientCountCellType)
                {
                    ((KDScientCountCellType)gerCellType).DecimalPlaces = value;
                }
            }
        }
    }
}
