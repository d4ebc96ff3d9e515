/*
 * Wraps a KDAccountCellType as a KDGeneralFormat and forwards formatting, the three account
 * settings and GetFormatString to it through KDSAccountCellType.
 */
using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using Kingdee.BOS.KDSReportCommon;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    [Serializable]
    public class KDAccountFormat : KDGeneralFormat
    {
        public KDAccountFormat()
        {
            // The base constructor has already set a plain GeneralCellType and the General format
            // type; this replaces only the cell type.
            this.gerCellType = new KDAccountCellType();
        }

        public KDAccountFormat(KDAccountCellType cellType)
        {
            gerCellType = cellType;
        }


        public KDAccountCellType KDSAccountCellType
        {
            get
            {
                // When gerCellType holds some other type, each read returns a new default
                // instance. Settings written through the properties below are then lost, and
                // Format uses two decimals and no symbol.
                if (gerCellType is KDAccountCellType)
                {
                    return (KDAccountCellType)this.gerCellType;
                }
                else
                {
                    return new KDAccountCellType();
                }
            }
            set
            {
                this.gerCellType = value;
            }
        }

        /// <summary>
        /// 拷贝
        /// </summary>
        public override object Clone()
        {
            // Built through the constructor rather than the base MemberwiseClone, so the copy's
            // GeneralFormatType is General whatever this instance holds.
            return new KDAccountFormat((KDAccountCellType)KDSAccountCellType.Clone());
        }

        /// <summary>
        /// 格式化
        /// </summary>
        public override string Format(object obj)
        {
            return KDSAccountCellType.Format(obj);
        }


        public string CurrencySymbol
        {
            get { return KDSAccountCellType.CurrencySymbol; }
            set { KDSAccountCellType.CurrencySymbol = value; }
        }
        public int DecimalPlaces
        {
            get { return KDSAccountCellType.DecimalPlaces; }
            set { KDSAccountCellType.DecimalPlaces = value; }
        }
        public bool ShowCurrencySymbol
        {
            get { return KDSAccountCellType.ShowCurrencySymbol; }
            set { KDSAccountCellType.ShowCurrencySymbol = value; }
        }
        public string GetFormatString()
        {
            return KDSAccountCellType.GetFormatString();
        }
    }
}
