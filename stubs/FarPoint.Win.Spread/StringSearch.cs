// Stand-in for the FarPoint grid's string search: finds a pattern with the wildcards * (any run) and ? (one character).
using System.Text.RegularExpressions;

namespace FarPoint.Win.Spread
{
    public class StringSearch
    {
        public bool MatchExact { get; set; }
        public string SearchPattern { get; set; }

        /// <summary>
        /// Whether the text from start holds the pattern (is it all, with MatchExact); a ~ before *, ? or ~ takes
        /// the character as it is.
        /// </summary>
        public bool Find(string text, int start)
        {
            string pattern = Regex.Replace(SearchPattern ?? "", @"~[*?~]|[*?]|[^*?~]+|~", m =>
                m.Value == "*" ? ".*" : m.Value == "?" ? "." : Regex.Escape(m.Value.Length == 2 && m.Value[0] == '~' ? m.Value.Substring(1) : m.Value));
            return Regex.IsMatch((text ?? "").Substring(System.Math.Min(start, (text ?? "").Length)), MatchExact ? "^" + pattern + "$" : pattern, RegexOptions.Singleline);
        }
    }
}
