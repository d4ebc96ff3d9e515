// Stand-in for the grid's formula engine: the built-in MAX function.
using System.Collections.Generic;
using System.Linq;

namespace FarPoint.CalcEngine
{
    public class MaxFunctionInfo : FunctionInfo
    {
        public override string Name => "MAX";
        public override int MinArgs => 1;

        public override object Evaluate(object[] args)
        {
            var numbers = new List<double>();
            return (object)CollectNumbers(args, numbers) ?? (numbers.Count == 0 ? 0.0 : numbers.Max());
        }
    }
}
