/*
 * Sorts media items by natural name order and groups them into labeled buckets such as A-F by the
 * first character of the name, matched case-insensitively. Names starting with a character outside
 * every bucket, such as punctuation or accented letters, go to an Other group.
 */
using NeverTranslateNS;

namespace WPFCamtasia.MediaBin;

using System.Collections.Generic;
using System.Linq;
using Sorting;
using WPFCommonFiles.ViewModel;

/// <summary>
/// Used to sort MediaSourceViewModels by Name.
/// </summary>
public class SortByName : SortStrategy<MediaSourceViewModel>, IGroupItems<MediaSourceViewModel>
{
    /// <summary>
    /// Replaceable comparer used by Compare; the default puts clip2 before clip10.
    /// </summary>
    public IComparer<string> Comparer { get; set; } = new NaturalStringComparer();

    #region Fields

    private readonly InclusiveCharacterRange[] _characterBuckets =
    {
        new InclusiveCharacterRange('0', '9'),
        new InclusiveCharacterRange('A', 'F'),
        new InclusiveCharacterRange('G', 'L'),
        new InclusiveCharacterRange('M', 'R'),
        new InclusiveCharacterRange('S', 'Z')
    };

    #endregion

    #region IComparer<MediaSourceViewModel> Members

    public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
    {
        return Comparer.Compare(x.ItemName, y.ItemName);
    }

    #endregion

    #region IGroupItems<MediaSourceViewModel> Members

    public object GroupItem(MediaSourceViewModel item)
    {
        return _characterBuckets.FirstOrDefault(r => r.Contains(item.ItemName[0]))?.ToString() ?? WPFElementsRes.Properties.Resources.IDS_Other;
    }

    #endregion

    /// <summary>
    /// A closed range of characters, with both bounds included, compared after uppercasing.
    /// </summary>
    private class InclusiveCharacterRange
    {
        #region Fields

        private readonly char _end;
        private readonly char _start;

        #endregion

        public InclusiveCharacterRange(char start, char end)
        {
            _start = start;
            _end = end;
        }

        #region Methods

        public bool Contains(char c)
        {
            // Uppercasing uses the current culture, so lowercase m becomes M and falls within M-R.
            char upperCharacter = char.ToUpper(c);
            return upperCharacter >= _start && upperCharacter <= _end;
        }

        public override string ToString()
        {
            // The label joins both bounds with a hyphen, giving texts such as 0-9 or S-Z.
            return NeverTranslateClass.NeverTranslate($"{_start}-{_end}");
        }

        #endregion
    }
}
