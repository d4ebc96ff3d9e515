// Stand-in for the grid's formula engine: the built-in COUNT function.
using System.Linq;

namespace FarPoint.CalcEngine
{
    /// <summary>
    /// Counts the numbers among the cells of ranges and arrays, and the plain arguments that read as numbers.
    /// </summary>
    public class CountFunctionInfo : FunctionInfo
    {
        public override string Name => "COUNT";
        public override int MinArgs => 1;

        public override object Evaluate(object[] args)
        {
            return (double)args.Sum(arg => Evaluator.Cells(arg).Count(value =>
                arg is CalcReference || arg is CalcArray ? Evaluator.IsNumber(value) : Evaluator.ToNumber(value) is double));
        }
    }
}
