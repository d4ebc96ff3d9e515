namespace Kingdee.BOS.KDSReportEntity.Expressions
{
    /// <summary>
    /// One argument of a function call; arguments that are neither a literal nor a single call
    /// (references, operations) are plain BaseExpressions.
    /// </summary>
    public class BaseExpression
    {
    }
}
