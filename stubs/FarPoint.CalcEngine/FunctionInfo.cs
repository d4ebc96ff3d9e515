// Stand-in for the grid's formula engine: a function formulas can call.
using System.Collections.Generic;

namespace FarPoint.CalcEngine
{
    public abstract class FunctionInfo
    {
        public abstract string Name { get; }
        public virtual int MinArgs => 0;
        public virtual int MaxArgs => 255;

        /// <summary>
        /// Ranges come as CalcReference, array constants as CalcArray, errors as CalcError.
        /// </summary>
        public abstract object Evaluate(object[] args);

        /// <summary>
        /// Gathers the numbers of the arguments: a plain argument counts when it reads as a number (else
        /// #VALUE!), a cell of a range or array only when it holds one. Returns the first error met, or null.
        /// </summary>
        internal static CalcError CollectNumbers(object[] args, List<double> numbers)
        {
            foreach (object arg in args)
            {
                bool plain = !(arg is CalcReference || arg is CalcArray);
                foreach (object value in Evaluator.Cells(arg))
                {
                    object number = plain || Evaluator.IsNumber(value) || value is CalcError ? Evaluator.ToNumber(value) : null;
                    if (number is CalcError error)
                    {
                        return error;
                    }
                    if (number != null)
                    {
                        numbers.Add((double)number);
                    }
                }
            }
            return null;
        }
    }
}
