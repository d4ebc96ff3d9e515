// Stand-in for the grid's formula engine: a parsed formula and the nodes of its tree.
namespace FarPoint.CalcEngine
{
    public class Expression
    {
    }

    internal sealed class ConstantExpression : Expression
    {
        internal readonly object Value;

        internal ConstantExpression(object value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// A cell or a range, zero-based; Sheet is null for the formula's own sheet.
    /// </summary>
    internal sealed class ReferenceExpression : Expression
    {
        internal readonly string Sheet;
        internal readonly int Row, Column, RowCount, ColumnCount;

        internal ReferenceExpression(string sheet, int row, int column, int rowCount, int columnCount)
        {
            Sheet = sheet;
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }
    }

    internal sealed class BinaryExpression : Expression
    {
        internal readonly string Operator;
        internal readonly Expression Left, Right;

        internal BinaryExpression(string op, Expression left, Expression right)
        {
            Operator = op;
            Left = left;
            Right = right;
        }
    }

    internal sealed class FunctionExpression : Expression
    {
        internal readonly string Name;
        internal readonly Expression[] Arguments;

        internal FunctionExpression(string name, Expression[] arguments)
        {
            Name = name;
            Arguments = arguments;
        }
    }
}
