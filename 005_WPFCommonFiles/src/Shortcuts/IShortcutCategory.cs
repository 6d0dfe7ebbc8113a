/*
 * Groups an observable collection of IShortcut items under one ShortcutCategoryID.
 */
using System.Collections.ObjectModel;
using WPFSharedFiles.Shortcuts;

namespace WPFCommonFiles.Shortcuts;

public interface IShortcutCategory
{
    ObservableCollection<IShortcut> Shortcuts { get; }
    ShortcutCategoryID CategoryID { get;  }
}
