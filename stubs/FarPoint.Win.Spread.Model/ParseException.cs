// Stand-in for the grid's exception for a formula text that can't be parsed.
namespace FarPoint.Win.Spread.Model
{
    public class ParseException : System.Exception
    {
        public ParseException(string message) : base(message)
        {
        }
    }
}
