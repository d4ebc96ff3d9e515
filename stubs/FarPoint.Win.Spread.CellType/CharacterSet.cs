// Stand-in for the grid's sets of characters a text cell accepts.
namespace FarPoint.Win.Spread.CellType
{
    public enum CharacterSet
    {
        /// <summary>Any character.</summary>
        Unicode,
        /// <summary>Characters below 128.</summary>
        Ascii,
        /// <summary>Letters.</summary>
        Alpha,
        /// <summary>Letters and digits.</summary>
        AlphaNumeric
    }
}
