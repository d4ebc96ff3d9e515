using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Kingdee.BOS.KDSReportEntity.Expressions
{
    /// <summary>
    /// Parses a formula text into its function calls. For =IF(A1&gt;0,"yes",SUM(B1:B3)) ListFunctions
    /// holds IF and SUM in the order their names appear; IF's arguments are a BaseExpression, the
    /// ValueExpression "yes" and SUM's FunctionExpression.
    /// </summary>
    public class Expression
    {
        private readonly string text;

        private int pos;

        public Expression(string formula)
        {
            text = formula.Trim().TrimStart('=');
            while (pos < text.Length)
            {
                // A stray ")" or "," at the top level is skipped.
                ReadArgument();
                pos++;
            }
        }

        public List<FunctionExpression> ListFunctions { get; } = new List<FunctionExpression>();

        /// <summary>
        /// Reads up to the "," or ")" that ends an argument (left at pos); a single literal or
        /// call stands for itself, anything else gives a plain BaseExpression, nothing gives null.
        /// </summary>
        private BaseExpression ReadArgument()
        {
            List<BaseExpression> items = new List<BaseExpression>();
            while (pos < text.Length && text[pos] != ',' && text[pos] != ')')
            {
                char c = text[pos];
                if (char.IsWhiteSpace(c))
                {
                    pos++;
                }
                else if (c == '"')
                {
                    items.Add(new ValueExpression(ReadQuoted('"')));
                }
                else if (c == '\'')
                {
                    ReadQuoted('\'');
                    items.Add(new BaseExpression());
                }
                else if (char.IsDigit(c) || (c == '.' && pos + 1 < text.Length && char.IsDigit(text[pos + 1])))
                {
                    items.Add(ReadNumber());
                }
                else if (char.IsLetter(c) || c == '_' || c == '$')
                {
                    items.Add(ReadName());
                }
                else if (c == '(')
                {
                    pos++;
                    ReadGroup();
                    items.Add(new BaseExpression());
                }
                else
                {
                    pos++;
                    items.Add(new BaseExpression());
                }
            }
            return items.Count == 1 ? items[0] : items.Count == 0 ? null : new BaseExpression();
        }

        /// <summary>
        /// Reads a bracketed group after its "(" up to and past its ")"; commas inside it belong to
        /// the group (a union).
        /// </summary>
        private void ReadGroup()
        {
            while (pos < text.Length)
            {
                ReadArgument();
                if (pos < text.Length && text[pos++] == ')')
                {
                    return;
                }
            }
        }

        private string ReadQuoted(char quote)
        {
            StringBuilder value = new StringBuilder();
            pos++;
            while (pos < text.Length)
            {
                if (text[pos] == quote)
                {
                    // A doubled quote stands for one quote character.
                    if (pos + 1 < text.Length && text[pos + 1] == quote)
                    {
                        value.Append(quote);
                        pos += 2;
                        continue;
                    }
                    pos++;
                    return value.ToString();
                }
                value.Append(text[pos++]);
            }
            throw new FormatException("Unterminated " + quote + " in formula.");
        }

        private ValueExpression ReadNumber()
        {
            int start = pos;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
            {
                pos++;
            }
            // An exponent such as 1E+5.
            if (pos < text.Length && char.ToUpperInvariant(text[pos]) == 'E')
            {
                pos++;
                if (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
                {
                    pos++;
                }
                while (pos < text.Length && char.IsDigit(text[pos]))
                {
                    pos++;
                }
            }
            return new ValueExpression(double.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A name followed by "(" is a call, whose arguments are read up to its ")"; any other name
        /// (a reference, TRUE, a defined name) is a plain expression.
        /// </summary>
        private BaseExpression ReadName()
        {
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || "_$.!:".IndexOf(text[pos]) >= 0))
            {
                pos++;
            }
            int next = pos;
            while (next < text.Length && char.IsWhiteSpace(text[next]))
            {
                next++;
            }
            if (next >= text.Length || text[next] != '(')
            {
                return new BaseExpression();
            }
            FunctionExpression function = new FunctionExpression();
            ListFunctions.Add(function);
            pos = next + 1;
            while (pos < text.Length)
            {
                BaseExpression argument = ReadArgument();
                if (pos >= text.Length)
                {
                    break;
                }
                // F() has no arguments; an empty one elsewhere, as in F(1,,2), is a plain expression.
                if (argument != null || text[pos] == ',' || function.Expressions.Count > 0)
                {
                    function.Expressions.Add(argument ?? new BaseExpression());
                }
                if (text[pos++] == ')')
                {
                    return function;
                }
            }
            throw new FormatException("Missing ) in formula.");
        }
    }
}
