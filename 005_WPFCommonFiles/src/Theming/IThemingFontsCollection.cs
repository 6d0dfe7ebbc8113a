namespace Theming;

using System;
using System.Collections.Generic;
using WPFCommonFiles.Fonts;

/// <summary>
/// Collection of fonts that can be used for theming.
/// </summary>
public interface IThemingFontsCollection
{
    /// <summary>
    /// The async font loading subcollection.
    /// </summary>
    public IEnumerable<HeaderSeparatorCollectionItem> SubCollection { get; }

    /// <summary>
    /// Fires when the collection changes.
    /// </summary>
    event EventHandler CollectionChanged;
}
