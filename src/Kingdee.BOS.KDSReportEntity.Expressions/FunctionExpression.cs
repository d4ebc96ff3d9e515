using System.Collections.Generic;

namespace Kingdee.BOS.KDSReportEntity.Expressions
{
    /// <summary>
    /// A function call and its arguments in order.
    /// </summary>
    public class FunctionExpression : BaseExpression
    {
        public List<BaseExpression> Expressions { get; } = new List<BaseExpression>();
    }
}
