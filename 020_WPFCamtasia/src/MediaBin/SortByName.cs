/*
 * Sorts media by ItemName through a replaceable comparer, a NaturalStringComparer by default. It
 * groups items by the first character of the name into fixed ranges labelled like "A-F", and
 * anything outside them goes under a localized other label.
 */
using System.Collections.Generic;
using WPFElementsRes.Properties;
using WPFCamtasia.Sorting;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.ViewModel;
using System.Linq;

namespace WPFCamtasia.MediaBin
{
    public class SortByName : SortStrategy<MediaSourceViewModel>, IGroupItems<MediaSourceViewModel>
    {
        private readonly InclusiveCharacterRange[] _characterBuckets = new []
        {
            new InclusiveCharacterRange('0', '9'),
            new InclusiveCharacterRange('A', 'F'),
            new InclusiveCharacterRange('G', 'L'),
            new InclusiveCharacterRange('M', 'R'),
            new InclusiveCharacterRange('S', 'Z')
        };

        public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
        {
            return Comparer.Compare(x.ItemName, y.ItemName);
        }

        public object GroupItem(MediaSourceViewModel item)
        {
            // The first range holding the first character names the group: "bird.png" upper-cases
            // to B, falls in A-F and is labelled "A-F", while "_clip" matches no range and gets
            // the other label.
            return _characterBuckets
                .FirstOrDefault(r => r.Contains(item.ItemName[0]))?.ToString() 
                ?? Resources.IDS_Other;
        }

        public IComparer<string> Comparer { get; set; } = new NaturalStringComparer();

        private class InclusiveCharacterRange
        {
            private readonly char _start;
            private readonly char _end;

            public InclusiveCharacterRange(char start, char end)
            {
                _start = start;
                _end = end;
            }

            public bool Contains(char c)
            {
                // Upper-casing with the current culture puts lower-case letters in the same bucket
                // as capitals; an accented É sits above 'Z' and lands in no range.
                var upperCaseVersion = char.ToUpper(c);
                return upperCaseVersion >= _start && upperCaseVersion <= _end;
            }

            public override string ToString()
            {
                return NeverTranslateNS.NeverTranslateClass.NeverTranslate($"{_start}-{_end}");
            }
        }
    }
}
