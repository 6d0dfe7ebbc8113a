// Stand-in for the WiX Burn engine: evaluates the engine's condition expressions (also built into BootstrapperCore).
using System;
using System.Collections.Generic;
using System.Text;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#elif WIX_V3_CORE
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Evaluates a condition such as <c>VersionNT64 AND (INSTALLDIR &lt;&gt; "") OR NOT Flag</c>:
    /// AND, OR, NOT, parentheses, and the comparisons = &lt;&gt; &lt; &gt; &lt;= &gt;= between
    /// variables, "strings", numbers and v-prefixed versions. A bare variable is true when it is set
    /// to something other than "" or "0"; an empty condition is true.
    /// </summary>
    internal class ConditionEvaluator
    {
        private readonly Func<string, string> _getVariable;
        private List<string> _tokens;
        private int _position;

        internal ConditionEvaluator(Func<string, string> getVariable)
        {
            _getVariable = getVariable;
        }

        internal bool Evaluate(string condition)
        {
            if (string.IsNullOrWhiteSpace(condition))
            {
                return true;
            }

            _tokens = Tokenize(condition);
            _position = 0;
            var result = ParseOr();
            if (_position != _tokens.Count)
            {
                throw new FormatException($"Unexpected '{_tokens[_position]}' in condition: {condition}");
            }

            return result;
        }

        private bool ParseOr()
        {
            var value = ParseAnd();
            while (Accept("OR"))
            {
                value = ParseAnd() || value;
            }

            return value;
        }

        private bool ParseAnd()
        {
            var value = ParseNot();
            while (Accept("AND"))
            {
                value = ParseNot() && value;
            }

            return value;
        }

        private bool ParseNot()
        {
            if (Accept("NOT"))
            {
                return !ParseNot();
            }

            if (Accept("("))
            {
                var value = ParseOr();
                if (!Accept(")"))
                {
                    throw new FormatException("Missing ')' in condition.");
                }

                return value;
            }

            var left = ParseOperand();
            if (_position < _tokens.Count && IsComparison(_tokens[_position]))
            {
                var comparison = _tokens[_position++];
                return Compare(left, comparison, ParseOperand());
            }

            return !string.IsNullOrEmpty(left) && left != "0";
        }

        private string ParseOperand()
        {
            if (_position >= _tokens.Count)
            {
                throw new FormatException("Condition ends too early.");
            }

            var token = _tokens[_position++];
            if (token.StartsWith("\"", StringComparison.Ordinal))
            {
                return token.Substring(1);
            }

            if (char.IsDigit(token[0]) || IsVersion(token))
            {
                return token;
            }

            return _getVariable(token) ?? string.Empty;
        }

        private bool Accept(string token)
        {
            if (_position < _tokens.Count && string.Equals(_tokens[_position], token, StringComparison.OrdinalIgnoreCase))
            {
                _position++;
                return true;
            }

            return false;
        }

        private static bool IsComparison(string token)
        {
            return token == "=" || token == "<>" || token == "<" || token == ">" || token == "<=" || token == ">=";
        }

        private static bool IsVersion(string text)
        {
            return text.Length > 1 && (text[0] == 'v' || text[0] == 'V') && char.IsDigit(text[1]);
        }

        private static bool Compare(string left, string comparison, string right)
        {
            int order;
            if (long.TryParse(left, out var leftNumber) && long.TryParse(right, out var rightNumber))
            {
                order = leftNumber.CompareTo(rightNumber);
            }
            else if ((IsVersion(left) || IsVersion(right))
                     && Version.TryParse(IsVersion(left) ? left.Substring(1) : left, out var leftVersion)
                     && Version.TryParse(IsVersion(right) ? right.Substring(1) : right, out var rightVersion))
            {
                order = leftVersion.CompareTo(rightVersion);
            }
            else
            {
                order = string.CompareOrdinal(left, right);
            }

            switch (comparison)
            {
                case "=": return order == 0;
                case "<>": return order != 0;
                case "<": return order < 0;
                case ">": return order > 0;
                case "<=": return order <= 0;
                default: return order >= 0;
            }
        }

        /// <summary>
        /// Splits the text into words, "strings" (kept with their opening quote), parentheses and
        /// comparison operators.
        /// </summary>
        private static List<string> Tokenize(string condition)
        {
            var tokens = new List<string>();
            var i = 0;
            while (i < condition.Length)
            {
                var c = condition[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '"')
                {
                    var end = condition.IndexOf('"', i + 1);
                    if (end < 0)
                    {
                        throw new FormatException("Unterminated string in condition: " + condition);
                    }

                    tokens.Add(condition.Substring(i, end - i));
                    i = end + 1;
                }
                else if (c == '(' || c == ')' || c == '=')
                {
                    tokens.Add(c.ToString());
                    i++;
                }
                else if (c == '<' || c == '>')
                {
                    var twoChars = i + 1 < condition.Length && (condition[i + 1] == '=' || (c == '<' && condition[i + 1] == '>'));
                    tokens.Add(condition.Substring(i, twoChars ? 2 : 1));
                    i += twoChars ? 2 : 1;
                }
                else
                {
                    var word = new StringBuilder();
                    while (i < condition.Length && !char.IsWhiteSpace(condition[i]) && "()<>=\"".IndexOf(condition[i]) < 0)
                    {
                        word.Append(condition[i++]);
                    }

                    tokens.Add(word.ToString());
                }
            }

            return tokens;
        }
    }
}
