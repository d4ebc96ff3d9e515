// Stand-in for the grid's negative number forms. The order is relied on (KDNumberFormat counts from None).
namespace FarPoint.Win.Spread.CellType
{
    public enum NegativeFormat
    {
        /// <summary>-1234.5</summary>
        None,
        /// <summary>(1234.5)</summary>
        Parentheses,
        /// <summary>-1234.5</summary>
        Sign,
        /// <summary>1234.5-</summary>
        Symbol,
        /// <summary>- 1234.5</summary>
        SignSymbol,
        /// <summary>1234.5 -</summary>
        SymbolSign
    }
}
