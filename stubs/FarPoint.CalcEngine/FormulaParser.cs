// Stand-in for the grid's formula engine: reads a formula text into an expression tree.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using FarPoint.Win.Spread.Model;

namespace FarPoint.CalcEngine
{
    public static class FormulaParser
    {
        private const string Cell = @"\$?[A-Za-z]{1,3}\$?\d+";

        /// <summary>
        /// The tokens here lack Excel's postfix % and error literals such as #N/A, so a formula
        /// using them throws ParseException, though FarPoint's engine reads both.
        /// </summary>
        private static readonly Regex Token = new Regex(@"\G\s*(?:"
            + @"(?<ref>(?:(?<sheet>'(?:[^']|'')+'|[\w.]+)!)?(?<from>" + Cell + @")(?::(?<to>" + Cell + @"))?(?![\w(!]))"
            + @"|(?<num>(?:\d+\.?\d*|\.\d+)(?:[eE][+-]?\d+)?)"
            + @"|(?<str>""(?:[^""]|"""")*"")"
            + @"|(?<id>[\p{L}_][\w.]*)"
            + @"|(?<op><>|<=|>=|[-+*/^&=<>(),;{}]))");

        /// <summary>
        /// Binary operators from the loosest to the tightest.
        /// </summary>
        private static readonly string[][] Levels =
        {
            new[] { "=", "<>", "<", ">", "<=", ">=" }, new[] { "&" }, new[] { "+", "-" }, new[] { "*", "/" }, new[] { "^" }
        };

        /// <summary>
        /// Reads a formula with or without a leading "="; throws ParseException when it can't.
        /// </summary>
        public static Expression Parse(string formula)
        {
            string text = (formula ?? "").Trim();
            var tokens = new List<Match>();
            for (int position = text.StartsWith("=") ? 1 : 0; position < text.Length; )
            {
                Match token = Token.Match(text, position);
                if (!token.Success)
                {
                    throw new ParseException("Cannot parse the formula: " + formula);
                }
                tokens.Add(token);
                position += token.Length;
            }
            var parser = new Parser(tokens, formula);
            Expression expression = parser.Binary(0);
            if (parser.Position < tokens.Count)
            {
                throw parser.Error();
            }
            return expression;
        }

        private sealed class Parser
        {
            private readonly List<Match> tokens;
            private readonly string formula;

            internal int Position;

            internal Parser(List<Match> tokens, string formula)
            {
                this.tokens = tokens;
                this.formula = formula;
            }

            internal ParseException Error()
            {
                return new ParseException("Cannot parse the formula: " + formula);
            }

            private bool At(string op)
            {
                return Position < tokens.Count && tokens[Position].Groups["op"].Value == op;
            }

            private bool Accept(string op)
            {
                if (At(op))
                {
                    Position++;
                    return true;
                }
                return false;
            }

            private void Expect(string op)
            {
                if (!Accept(op))
                {
                    throw Error();
                }
            }

            private Match Next()
            {
                if (Position == tokens.Count)
                {
                    throw Error();
                }
                return tokens[Position++];
            }

            internal Expression Binary(int level)
            {
                if (level == Levels.Length)
                {
                    return Unary();
                }
                Expression left = Binary(level + 1);
                for (string op; (op = Levels[level].FirstOrDefault(Accept)) != null; )
                {
                    left = new BinaryExpression(op, left, Binary(level + 1));
                }
                return left;
            }

            private Expression Unary()
            {
                if (Accept("-"))
                {
                    return new BinaryExpression("-", new ConstantExpression(0.0), Unary());
                }
                return Accept("+") ? Unary() : Primary();
            }

            private Expression Primary()
            {
                if (Accept("("))
                {
                    Expression inner = Binary(0);
                    Expect(")");
                    return inner;
                }
                if (Accept("{"))
                {
                    return Array();
                }
                Match token = Next();
                if (token.Groups["ref"].Success)
                {
                    return Reference(token);
                }
                string name = token.Groups["id"].Value;
                if (name.Length > 0 && Accept("("))
                {
                    var arguments = new List<Expression>();
                    if (!Accept(")"))
                    {
                        do
                        {
                            arguments.Add(At(",") || At(")") ? new ConstantExpression(null) : Binary(0));
                        }
                        while (Accept(","));
                        Expect(")");
                    }
                    return new FunctionExpression(name, arguments.ToArray());
                }
                // A bare name other than TRUE or FALSE becomes #NAME? here; FarPoint's engine
                // would first look it up among the sheet's custom names.
                return new ConstantExpression(Literal(token) ?? CalcError.Name);
            }

            /// <summary>
            /// A number, a string or TRUE/FALSE; null for any other name; throws for anything else.
            /// </summary>
            private object Literal(Match token)
            {
                if (token.Groups["num"].Success)
                {
                    return double.Parse(token.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                if (token.Groups["str"].Success)
                {
                    string quoted = token.Groups["str"].Value;
                    return quoted.Substring(1, quoted.Length - 2).Replace("\"\"", "\"");
                }
                string name = token.Groups["id"].Value.ToUpperInvariant();
                if (name.Length == 0)
                {
                    throw Error();
                }
                return name == "TRUE" ? true : name == "FALSE" ? (object)false : null;
            }

            /// <summary>
            /// An array constant such as {1,2;3,4}: commas part columns, semicolons rows.
            /// </summary>
            private Expression Array()
            {
                var rows = new List<List<object>>();
                do
                {
                    var row = new List<object>();
                    do
                    {
                        bool negative = Accept("-");
                        object value = Literal(Next());
                        if (value == null || negative && !(value is double))
                        {
                            throw Error();
                        }
                        row.Add(negative ? -(double)value : value);
                    }
                    while (Accept(","));
                    rows.Add(row);
                }
                while (Accept(";"));
                Expect("}");
                if (rows.Any(row => row.Count != rows[0].Count))
                {
                    throw Error();
                }
                var values = new object[rows.Count, rows[0].Count];
                for (int row = 0; row < rows.Count; row++)
                {
                    for (int column = 0; column < rows[0].Count; column++)
                    {
                        values[row, column] = rows[row][column];
                    }
                }
                return new ConstantExpression(new CalcArray(values));
            }

            private Expression Reference(Match token)
            {
                string sheet = token.Groups["sheet"].Success ? token.Groups["sheet"].Value : null;
                if (sheet != null && sheet.StartsWith("'"))
                {
                    sheet = sheet.Substring(1, sheet.Length - 2).Replace("''", "'");
                }
                CellAddress(token.Groups["from"].Value, out int row, out int column);
                int row2 = row, column2 = column;
                if (token.Groups["to"].Success)
                {
                    CellAddress(token.Groups["to"].Value, out row2, out column2);
                }
                return new ReferenceExpression(sheet, Math.Min(row, row2), Math.Min(column, column2),
                    Math.Abs(row2 - row) + 1, Math.Abs(column2 - column) + 1);
            }

            /// <summary>
            /// "$B$3" gives row 2, column 1.
            /// </summary>
            private void CellAddress(string address, out int row, out int column)
            {
                address = address.Replace("$", "").ToUpperInvariant();
                int digits = address.IndexOfAny("0123456789".ToCharArray());
                column = address.Substring(0, digits).Aggregate(0, (sum, letter) => sum * 26 + letter - 'A' + 1) - 1;
                row = int.Parse(address.Substring(digits)) - 1;
                if (row < 0)
                {
                    throw Error();
                }
            }
        }
    }
}
