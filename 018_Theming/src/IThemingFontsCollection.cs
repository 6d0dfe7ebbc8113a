/*
 * A font list exposed as header/separator items, with an event raised when the list changes.
 */
using WPFCommonFiles.Fonts;
using System;
using System.Collections.Generic;
using Theming.Properties;

namespace Theming
{
    public interface IThemingFontsCollection
    {
        event EventHandler CollectionChanged;
        IEnumerable<HeaderSeparatorCollectionItem> SubCollection { get; }
    }
}
