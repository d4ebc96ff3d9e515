namespace Kingdee.BOS.KDSReportEntity.Expressions
{
    /// <summary>
    /// A literal argument: the text of a quoted string, or a number.
    /// </summary>
    public class ValueExpression : BaseExpression
    {
        public ValueExpression(object text)
        {
            Text = text;
        }

        public object Text { get; }
    }
}
