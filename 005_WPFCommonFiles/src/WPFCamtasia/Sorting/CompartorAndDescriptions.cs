/*
 * Holds the sorting and grouping plumbing used by the media sort strategies. An untyped
 * SortStrategy base has a generic subclass that casts objects to the item type. ReverseSort wraps
 * another strategy and swaps its arguments. A natural string comparer calls a Windows shell
 * function. Two delegate adapters turn grouping and group-ordering functions into a WPF group
 * description and a group comparer.
 */
namespace WPFCamtasia.Sorting;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Data;

[ExcludeFromCodeCoverage]
public class CollectionViewGroupComparer<T> : Comparer<CollectionViewGroup>
{
    private readonly Func<T, T, int> _compareFunction;

    public CollectionViewGroupComparer(Func<T, T, int> compareFunction)
    {
        _compareFunction = compareFunction;
    }

    #region Overrides of Comparer<CollectionViewGroup>

    public override int Compare(CollectionViewGroup x, CollectionViewGroup y)
    {
        // Group names are cast to T, so every group name must be of that type or the cast throws
        // InvalidCastException.
        return _compareFunction((T)x.Name, (T)y.Name);
    }

    #endregion
}

public class DelegateGroupDescription<T> : GroupDescription
{
    private readonly Func<T, object> _groupFunction;

    public DelegateGroupDescription(Func<T, object> groupFunction)
    {
        _groupFunction = groupFunction;
    }

    public override object GroupNameFromItem(object item, int level, CultureInfo culture)
    {
        // Each item is cast to T and passed to the grouping function, whose result becomes the
        // group name.
        return _groupFunction((T)item);
    }
}

public class NaturalStringComparer : IComparer<string>
{
    public int Compare(string x, string y)
    {
        // StrCmpLogicalW compares digit runs numerically, so file9 sorts before file10.
        return NaturalStringComparer.NativeMethods.StrCmpLogicalW(x, y);
    }

    /// <summary>
    /// Encapsulate the interop to StrCmpLogicalW.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("shlwapi.dll", EntryPoint = "StrCmpLogicalW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int StrCmpLogicalW(string x, string y);
    }
}

public class ReverseSort : SortStrategy
{
    public ReverseSort(SortStrategy sortStrategy)
    {
        InnerSortStrategy = sortStrategy;
    }

    public SortStrategy InnerSortStrategy { get; }

    public override int Compare(object x, object y)
    {
        // Swapping the arguments inverts the inner order without changing the inner strategy.
        return InnerSortStrategy.Compare(y, x);
    }
}

public abstract class SortStrategy : IComparer
{
    public abstract int Compare(object x, object y);
}

public abstract class SortStrategy<T> : SortStrategy, IComparer<T>
{
    public abstract int Compare(T x, T y);

    /// <summary>
    /// The untyped overload casts both objects to T and forwards them to the typed comparison; an
    /// item of another type throws InvalidCastException.
    /// </summary>
    public override int Compare(object x, object y) => Compare((T)x, (T)y);
}
