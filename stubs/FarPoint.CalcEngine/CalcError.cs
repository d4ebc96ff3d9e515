// Stand-in for the grid's formula engine: an error value a formula gives.
namespace FarPoint.CalcEngine
{
    public sealed class CalcError
    {
        /// <summary>
        /// This stub has only four errors, while FarPoint's CalcError also offers #N/A, #NUM! and
        /// #NULL!.
        /// </summary>
        public static readonly CalcError DivideByZero = new CalcError("#DIV/0!");
        public static readonly CalcError Value = new CalcError("#VALUE!");
        public static readonly CalcError Reference = new CalcError("#REF!");
        public static readonly CalcError Name = new CalcError("#NAME?");

        private readonly string text;

        private CalcError(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
