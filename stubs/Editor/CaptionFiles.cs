// Stand-in for the native engine's caption files: the captions gate writes and reads SubRip (.srt) and
// SAMI (.smi, .sami) files, the kinds 023's SupportedCaptionFileExtensions offers; bold and italic
// text goes as <b> and <i> tags. Times are counted in the editor's time units (its edit rate of 30 a
// second, which the stand-in's project rates gate never changes).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using InteropDependencies;
using InteropDependencies.Captions;

namespace Editor
{
    public static class CaptionFile
    {
        private const long UnitsPerSecond = 30;

        private static bool IsSami(string filePath) => Path.GetExtension(filePath).ToLowerInvariant() is ".smi" or ".sami";

        private static bool IsSupported(string filePath) => IsSami(filePath) || Path.GetExtension(filePath).ToLowerInvariant() == ".srt";

        /// <summary>
        /// Writes the captions (start, end, text) in the format the file's extension names; false for
        /// another extension.
        /// </summary>
        public static bool Write(string filePath, IEnumerable<(long Start, long End, RichText Text)> captions)
        {
            if (!IsSupported(filePath))
                return false;
            var list = captions.ToList();
            var file = new StringBuilder();
            if (IsSami(filePath))
            {
                file.AppendLine("<SAMI>\n<HEAD>\n<STYLE TYPE=\"text/css\">\n<!--\n.ENCC { Name: English; lang: en-US; SAMIType: CC; }\n-->\n</STYLE>\n</HEAD>\n<BODY>");
                for (var i = 0; i < list.Count; i++)
                {
                    file.AppendLine($"<SYNC Start={Milliseconds(list[i].Start)}><P Class=ENCC>{Markup(list[i].Text, WebUtility.HtmlEncode).Replace("\n", "<br>")}</P></SYNC>");
                    // A blank caption ends one that the next does not follow at once.
                    if (i + 1 == list.Count || list[i + 1].Start != list[i].End)
                        file.AppendLine($"<SYNC Start={Milliseconds(list[i].End)}><P Class=ENCC>&nbsp;</P></SYNC>");
                }
                file.AppendLine("</BODY>\n</SAMI>");
            }
            else
            {
                for (var i = 0; i < list.Count; i++)
                {
                    var lines = Markup(list[i].Text, text => text).Split('\n').Where(line => line.Trim().Length > 0);
                    file.Append($"{i + 1}\n{Timestamp(list[i].Start)} --> {Timestamp(list[i].End)}\n{string.Join("\n", lines)}\n\n");
                }
            }
            File.WriteAllText(filePath, file.ToString());
            return true;
        }

        /// <summary>
        /// The captions (start, length, text) of a file in the format its extension names; none for a
        /// file of another extension or one that holds none.
        /// </summary>
        public static List<(long Start, long Duration, RichText Text)> Read(string filePath, long lastDuration)
        {
            if (!IsSupported(filePath))
                return new List<(long, long, RichText)>();
            var content = File.ReadAllText(filePath).Replace("\r\n", "\n");
            if (!IsSami(filePath))
            {
                return Regex.Matches(content, @"(\d+):(\d\d):(\d\d)[,.](\d{1,3})\s*-->\s*(\d+):(\d\d):(\d\d)[,.](\d{1,3})[^\n]*\n(.*?)(?=\n\s*\n|\n*$)", RegexOptions.Singleline)
                    .Select(m => (Start: Units(m, 1), End: Units(m, 5), Text: FromMarkup(m.Groups[9].Value)))
                    .Where(c => c.End > c.Start).Select(c => (c.Start, c.End - c.Start, c.Text)).ToList();
            }
            // Each sync starts a caption that lasts until the next sync; a blank one only ends the last.
            var syncs = Regex.Matches(content, @"<SYNC\s+Start\s*=\s*""?(\d+)""?[^>]*>(.*?)(?=<SYNC|</BODY|$)", RegexOptions.Singleline | RegexOptions.IgnoreCase)
                .Select(m => (Start: (long.Parse(m.Groups[1].Value) * UnitsPerSecond + 500) / 1000, Text: FromMarkup(Regex.Replace(m.Groups[2].Value, @"\s+", " ")))).ToList();
            return syncs.Select((s, i) => (s.Start, Duration: i + 1 < syncs.Count ? syncs[i + 1].Start - s.Start : lastDuration, s.Text))
                .Where(c => c.Text.Text.Length > 0 && c.Duration > 0).ToList();
        }

        private static long Milliseconds(long units) => units * 1000 / UnitsPerSecond;

        private static string Timestamp(long units)
        {
            var ms = Milliseconds(units);
            return $"{ms / 3600000:00}:{ms / 60000 % 60:00}:{ms / 1000 % 60:00},{ms % 1000:000}";
        }

        private static long Units(Match m, int group)
        {
            var ms = ((long.Parse(m.Groups[group].Value) * 60 + long.Parse(m.Groups[group + 1].Value)) * 60 + long.Parse(m.Groups[group + 2].Value)) * 1000
                + long.Parse(m.Groups[group + 3].Value.PadRight(3, '0'));
            return (ms * UnitsPerSecond + 500) / 1000;
        }

        private static string Markup(RichText text, System.Func<string, string> encode)
        {
            var markup = new StringBuilder();
            var ranges = new[] { (Ranges: text.BoldRanges ?? new List<Range<int>>(), Tag: "b"), (Ranges: text.ItalicRanges ?? new List<Range<int>>(), Tag: "i") };
            for (var i = 0; i <= text.Text.Length; i++)
            {
                foreach (var (list, tag) in ranges)
                    markup.Append(string.Concat(list.Where(r => r.End == i && r.Start < i).Select(_ => $"</{tag}>")));
                foreach (var (list, tag) in ranges)
                    markup.Append(string.Concat(list.Where(r => r.Start == i && r.End > i).Select(_ => $"<{tag}>")));
                if (i < text.Text.Length)
                    markup.Append(text.Text[i] == '\n' ? "\n" : encode(text.Text[i].ToString()));
            }
            return markup.ToString().Replace("\r", string.Empty);
        }

        /// <summary>
        /// The text of tagged caption text: its bold and italic tags become ranges, a line break tag a
        /// new line, other tags are dropped and the text is trimmed.
        /// </summary>
        private static RichText FromMarkup(string markup)
        {
            var text = new StringBuilder();
            var ranges = new Dictionary<string, List<Range<int>>> { ["b"] = new List<Range<int>>(), ["i"] = new List<Range<int>>() };
            var open = new Dictionary<string, int>();
            foreach (Match m in Regex.Matches(markup, @"<(/?)(\w+)[^>]*>|[^<]+|<"))
            {
                var tag = m.Groups[2].Value.ToLowerInvariant();
                if (!m.Groups[2].Success)
                    text.Append(WebUtility.HtmlDecode(m.Value));
                else if (tag == "br")
                    text.Append('\n');
                else if (ranges.ContainsKey(tag) && m.Groups[1].Value.Length == 0)
                    open.TryAdd(tag, text.Length);
                else if (ranges.ContainsKey(tag) && open.Remove(tag, out var start))
                    ranges[tag].Add(new Range<int>(start, text.Length));
            }
            var all = text.ToString();
            var lead = all.Length - all.TrimStart().Length;
            return Part(new RichText(all, ranges["b"], ranges["i"]), lead, lead + all.Trim().Length);
        }

        /// <summary>
        /// The text from one index to another, with the bold and italic ranges that lie in it.
        /// </summary>
        internal static RichText Part(RichText text, int from, int to)
        {
            List<Range<int>> Clip(List<Range<int>> ranges) => (ranges ?? new List<Range<int>>())
                .Select(r => new Range<int>(System.Math.Max(r.Start, from) - from, System.Math.Min(r.End, to) - from)).Where(r => r.End > r.Start).ToList();
            return new RichText(text.Text.Substring(from, to - from), Clip(text.BoldRanges), Clip(text.ItalicRanges));
        }

        /// <summary>
        /// Two texts one after the other, a space between them.
        /// </summary>
        internal static RichText Join(RichText first, RichText second)
        {
            var separator = first.Text.Length > 0 && second.Text.Length > 0 ? " " : string.Empty;
            var offset = first.Text.Length + separator.Length;
            List<Range<int>> Ranges(List<Range<int>> a, List<Range<int>> b) => (a ?? new List<Range<int>>()).Concat((b ?? new List<Range<int>>()).Select(r => new Range<int>(r.Start + offset, r.End + offset))).ToList();
            return new RichText(first.Text + separator + second.Text, Ranges(first.BoldRanges, second.BoldRanges), Ranges(first.ItalicRanges, second.ItalicRanges));
        }
    }
}
