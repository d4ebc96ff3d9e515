// Stand-in for the grid's formula engine: the built-in SUM function.
using System.Collections.Generic;
using System.Linq;

namespace FarPoint.CalcEngine
{
    public class SumFunctionInfo : FunctionInfo
    {
        public override string Name => "SUM";
        public override int MinArgs => 1;

        public override object Evaluate(object[] args)
        {
            var numbers = new List<double>();
            return (object)CollectNumbers(args, numbers) ?? numbers.Sum();
        }
    }
}
