// Stand-in for the grid's formula engine: evaluates a parsed formula against a sheet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FarPoint.CalcEngine
{
    public static class Evaluator
    {
        /// <summary>
        /// Only SUM, AVERAGE, MAX, MIN and COUNT are built in here, so any other function the sheet
        /// doesn't add gives #NAME?, whereas FarPoint's engine ships hundreds of Excel functions.
        /// </summary>
        private static readonly Dictionary<string, FunctionInfo> BuiltIns = new FunctionInfo[]
        {
            new SumFunctionInfo(), new AverageFunctionInfo(), new MaxFunctionInfo(), new MinFunctionInfo(), new CountFunctionInfo()
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A formula that is a single cell gives that cell's value (an empty cell gives 0).
        /// </summary>
        public static object Evaluate(Expression expression, ICalcSource source)
        {
            object value = Eval(expression, source);
            return value is CalcReference ? Scalar(value) ?? 0.0 : value;
        }

        private static object Eval(Expression expression, ICalcSource source)
        {
            switch (expression)
            {
                case ConstantExpression constant:
                    return constant.Value;
                case ReferenceExpression reference:
                    ICalcSource sheet = reference.Sheet == null ? source : source.GetSheet(reference.Sheet);
                    if (sheet == null)
                    {
                        return CalcError.Reference;
                    }
                    return new CalcReference(sheet, reference.Row, reference.Column, reference.RowCount, reference.ColumnCount);
                case BinaryExpression binary:
                    return Binary(binary.Operator, Scalar(Eval(binary.Left, source)), Scalar(Eval(binary.Right, source)));
                default:
                    var call = (FunctionExpression)expression;
                    FunctionInfo function = source.FindFunction(call.Name) ?? (BuiltIns.TryGetValue(call.Name, out var builtIn) ? builtIn : null);
                    if (function == null)
                    {
                        return CalcError.Name;
                    }
                    if (call.Arguments.Length < function.MinArgs || call.Arguments.Length > function.MaxArgs)
                    {
                        return CalcError.Value;
                    }
                    return function.Evaluate(call.Arguments.Select(argument => Eval(argument, source)).ToArray());
            }
        }

        private static object Binary(string op, object left, object right)
        {
            if (left is CalcError || right is CalcError)
            {
                return left as CalcError ?? right;
            }
            if (op == "&")
            {
                return Text(left) + Text(right);
            }
            if ("+-*/^".Contains(op))
            {
                object l = ToNumber(left), r = ToNumber(right);
                if (l is CalcError || r is CalcError)
                {
                    return l as CalcError ?? r;
                }
                double a = (double)l, b = (double)r;
                switch (op)
                {
                    case "+": return a + b;
                    case "-": return a - b;
                    case "*": return a * b;
                    case "/": return b == 0 ? CalcError.DivideByZero : (object)(a / b);
                    // A negative base with a fractional power, as in (-8)^0.5, gives NaN here
                    // rather than the #NUM! error that FarPoint's engine, like Excel, returns.
                    default: return Math.Pow(a, b);
                }
            }
            int c = Compare(left, right);
            switch (op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                default: return c >= 0;
            }
        }

        /// <summary>
        /// Numbers come before text, text before TRUE/FALSE; text compares with case ignored; an empty cell
        /// counts as the other side's empty value.
        /// </summary>
        private static int Compare(object left, object right)
        {
            left = left ?? Empty(right);
            right = right ?? Empty(left);
            int leftRank = Rank(left), rightRank = Rank(right);
            if (leftRank != rightRank)
            {
                return leftRank.CompareTo(rightRank);
            }
            if (leftRank == 1)
            {
                return string.Compare((string)left, (string)right, StringComparison.OrdinalIgnoreCase);
            }
            return leftRank == 2 ? ((bool)left).CompareTo((bool)right) : ((double)ToNumber(left)).CompareTo((double)ToNumber(right));
        }

        private static int Rank(object value)
        {
            return value is string ? 1 : value is bool ? 2 : 0;
        }

        private static object Empty(object other)
        {
            return other is string ? "" : other is bool ? (object)false : 0.0;
        }

        /// <summary>
        /// An operand's value: a single-cell reference gives the cell's value, a larger range or an array #VALUE!.
        /// </summary>
        private static object Scalar(object value)
        {
            if (value is CalcReference reference)
            {
                return reference.RowCount == 1 && reference.ColumnCount == 1 ? reference.GetValue(reference.Row, reference.Column) : CalcError.Value;
            }
            return value is CalcArray ? CalcError.Value : value;
        }

        internal static IEnumerable<object> Cells(object value)
        {
            if (value is CalcReference reference)
            {
                for (int row = 0; row < reference.RowCount; row++)
                {
                    for (int column = 0; column < reference.ColumnCount; column++)
                    {
                        yield return reference.GetValue(reference.Row + row, reference.Column + column);
                    }
                }
            }
            else if (value is CalcArray array)
            {
                for (int row = 0; row < array.RowCount; row++)
                {
                    for (int column = 0; column < array.ColumnCount; column++)
                    {
                        yield return array.GetValue(row, column);
                    }
                }
            }
            else
            {
                yield return value;
            }
        }

        /// <summary>
        /// Whether a cell holds a number; a date counts, as its serial number.
        /// </summary>
        internal static bool IsNumber(object value)
        {
            TypeCode code = value is IConvertible convertible ? convertible.GetTypeCode() : TypeCode.Empty;
            return code >= TypeCode.SByte && code <= TypeCode.Decimal || code == TypeCode.DateTime;
        }

        /// <summary>
        /// A value as a double (empty: 0, TRUE: 1, a date: its serial number, numeric text in the user's culture: its
        /// number), or a CalcError.
        /// </summary>
        internal static object ToNumber(object value)
        {
            switch (value)
            {
                case null:
                    return 0.0;
                case DateTime date:
                    return date.ToOADate();
                case object n when IsNumber(n):
                    return Convert.ToDouble(n);
                case bool flag:
                    return flag ? 1.0 : 0.0;
                case string text when double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double number):
                    return number;
                case CalcError error:
                    return error;
                default:
                    return CalcError.Value;
            }
        }

        private static string Text(object value)
        {
            if (value is bool flag)
            {
                return flag ? "TRUE" : "FALSE";
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
