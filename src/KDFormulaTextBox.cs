/*
 * Formula text box that drops any Text assignment whose calling method is named "f", found by
 * walking the call stack, and passes every other assignment and all reads through to the base
 * control.
 */
using System.Diagnostics;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 重写控件，来自Spread的Text赋值不生效；
    /// </summary>
    public class KDFormulaTextBox : FarPoint.Win.Spread.FormulaTextBox
    {
        /// <summary>
        /// 公式输入框的值为当前活动单元格的公式；
        /// </summary>
        public override string Text
        {
            set
            {
                //检查给Text赋值的调用方，来自Spread的赋值直接忽略；
                if (IsCalledFromSpread())
                {
                    return;
                }
                base.Text = value;
            }
            get
            {
                return base.Text;
            }
        }

        /// <summary>
        /// 检查给Text赋值的方法名是否为Spread内部的方法"f"，是则返回true，不是则返回false；
        /// </summary>
        /// <returns></returns>
        private bool IsCalledFromSpread()
        {
            // Frame 2 is the caller only while the setter calls this method directly; putting
            // another method between them would shift which frame is tested.
            StackTrace stackTrace = new StackTrace(true);
            //stackTrace.GetFrame(0)是本方法，stackTrace.GetFrame(1)是Text的set访问器；
            //stackTrace.GetFrame(2)是给Text赋值的方法，这里判断该方法的名字；
            string methodName = stackTrace.GetFrame(2).GetMethod().Name;
            // Only the simple method name is compared, so a method named "f" in any type is
            // ignored as well.
            if (methodName == "f")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
