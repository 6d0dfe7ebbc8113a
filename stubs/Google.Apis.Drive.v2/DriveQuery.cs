// Stand-in for the Google Drive v2 service: the search query language of file listings, as far as the callers use it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Google.Apis.Drive.v2.Data;

namespace Google.Apis.Drive.v2
{
    /// <summary>
    /// A file query: terms joined by "and", each one of <c>'ID' in parents</c>,
    /// <c>title|mimeType = != contains 'text'</c>, <c>trashed = true|false</c> or
    /// <c>sharedWithMe</c>. Anything else is refused with a <see cref="FormatException"/>.
    /// </summary>
    internal class DriveQuery
    {
        private static readonly Regex InParents = new Regex(@"^'((?:[^'\\]|\\.)*)'\s+in\s+parents$", RegexOptions.IgnoreCase);
        private static readonly Regex Comparison = new Regex(@"^(\w+)\s*(=|!=|contains)\s*(?:'((?:[^'\\]|\\.)*)'|(true|false))$", RegexOptions.IgnoreCase);

        private readonly List<Func<File, bool>> _terms = new List<Func<File, bool>>();

        internal DriveQuery(string query)
        {
            // This stub reads only terms joined by "and"; the real Drive query language also
            // accepts "or", "not", parentheses and more fields, such as modifiedDate, all of which
            // are refused here.
            foreach (var term in SplitOnAnd(query ?? string.Empty).Where(t => t.Length > 0))
            {
                _terms.Add(Parse(term));
            }
        }

        internal bool Matches(File file)
        {
            return _terms.All(term => term(file));
        }

        private static Func<File, bool> Parse(string term)
        {
            var match = InParents.Match(term);
            if (match.Success)
            {
                var parentId = Unescape(match.Groups[1].Value);
                return file => file.Parents != null && file.Parents.Any(p => p.Id == parentId);
            }

            if (string.Equals(term, "sharedWithMe", StringComparison.OrdinalIgnoreCase))
            {
                return file => file.SharedWithMeDateDateTimeOffset.HasValue;
            }

            match = Comparison.Match(term);
            if (!match.Success)
            {
                throw new FormatException("Invalid query term: " + term);
            }

            var field = match.Groups[1].Value;
            var comparison = match.Groups[2].Value.ToLowerInvariant();
            if (match.Groups[4].Success)
            {
                if (!string.Equals(field, "trashed", StringComparison.OrdinalIgnoreCase) || comparison == "contains")
                {
                    throw new FormatException("Invalid query term: " + term);
                }

                var wanted = bool.Parse(match.Groups[4].Value) == (comparison == "=");
                return file => (file.Labels?.Trashed ?? false) == wanted;
            }

            var text = Unescape(match.Groups[3].Value);
            Func<File, string> value;
            switch (field.ToLowerInvariant())
            {
                case "title":
                    value = file => file.Title ?? string.Empty;
                    break;
                case "mimetype":
                    value = file => file.MimeType ?? string.Empty;
                    break;
                default:
                    throw new FormatException("Invalid query term: " + term);
            }

            switch (comparison)
            {
                case "=":
                    return file => value(file) == text;
                case "!=":
                    return file => value(file) != text;
                default:
                    return file => value(file).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        /// <summary>
        /// Splits on the word "and" outside quoted text.
        /// </summary>
        private static IEnumerable<string> SplitOnAnd(string query)
        {
            var start = 0;
            var quoted = false;
            for (var i = 0; i < query.Length; i++)
            {
                if (query[i] == '\\' && quoted)
                {
                    i++;
                }
                else if (query[i] == '\'')
                {
                    quoted = !quoted;
                }
                else if (!quoted && i + 4 < query.Length && char.IsWhiteSpace(query[i]) && char.IsWhiteSpace(query[i + 4])
                         && string.Compare(query, i + 1, "and", 0, 3, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    yield return query.Substring(start, i - start).Trim();
                    start = i + 5;
                    i += 4;
                }
            }

            yield return query.Substring(start).Trim();
        }

        private static string Unescape(string text)
        {
            return Regex.Replace(text, @"\\(.)", "$1");
        }
    }
}
