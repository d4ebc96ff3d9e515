/*
 * Hyperlink editor control that raises its own MyLinkClickedHandler event when a mouse press lands
 * on the link, and paints nothing itself. It holds the owning FpSpread, which KDHyperLinkFormat
 * reads to switch sheets when the link is clicked.
 */
using System.Drawing;
using FarPoint.Win;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using System.Windows.Forms;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    internal class KDFpHyperLink : FpHyperlink
    {

        #region ====事件====

        /// <summary>
        /// Invoked from OnMouseDown without a null check, so a handler must be attached before the
        /// link can be pressed.
        /// </summary>
        public event KDHyperLinkClicked MyLinkClickedHandler;

        #endregion

        #region 自定义属性===

        private FarPoint.Win.Spread.FpSpread fpspread;
        public FarPoint.Win.Spread.FpSpread Spread
        {
            get
            {
                return fpspread;
            }
            set
            {
                fpspread = value;
            }
        }

        #endregion
        public KDFpHyperLink()
        {
        }

        /// <summary>
        /// The spread passed here is the value later returned by Spread.
        /// </summary>
        public KDFpHyperLink(FarPoint.Win.Spread.FpSpread spread)
            : this()
        {
            fpspread = spread;
        }

        /// <summary>
        /// 触发鼠标按键引发的事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            System.Drawing.Graphics g;
            g = this.CreateGraphics();
            // The Graphics object is created only for this hit test; a result of 0 is treated as a
            // press on the link.
            if (FpHyperlink.IsPointInLink(g, e.X, e.Y, this.ClientRectangle, this.Link, this.Font, this.HorizontalAlignment, this.VerticalAlignment, this.LinkAreas, Picture) == 0)
            {
                MyLinkClickedHandler(this, e);
            }
            g.Dispose();
        }
        /// <summary>
        /// 绘制事件
        /// 设置超料链接数据时，不绘制颜色
        /// </summary>
        /// <param name="e"></param>
        /// <param name="val"></param>
        protected override void OnPaint(PaintEventArgs e, object val)
        {
        }
    }
}
