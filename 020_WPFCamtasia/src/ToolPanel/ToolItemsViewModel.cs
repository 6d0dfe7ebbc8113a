/*
 * Holds effect tool items in a private list and exposes them through a collection view that
 * filters by SearchQuery and sorts by display name. SyncUp reconciles the list with an incoming
 * set, subscribing to each added item's delete and rename events and unsubscribing on removal. A
 * delete event removes the matching item by file path, clearing its favorite first, and raises
 * ItemDeleted. Renames and query changes only re-filter and re-sort the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WPFCamtasia.ToolPanel.Effects;
using WPFCommonFiles;
using WPFCommonFiles.Favorites;
using WPFCommonViewModel.ViewModel;
using System.Windows.Data;

namespace WPFCamtasia.ToolPanel
{
  public class ToolItemsViewModel : ViewModelBase
  {
    private IList<ToolPanelEffectControlViewModel> _toolItems =
      new List<ToolPanelEffectControlViewModel>();
    public event EventHandler ItemDeleted;

    public ToolItemsViewModel()
    {
      // List<T> raises no change notifications, so every change to _toolItems is followed by
      // Refresh for the view to show it.
      ToolItems = CollectionViewSource.GetDefaultView(_toolItems);
      ToolItems.Filter = new Predicate<object>(ToolItemFilter);
      ToolItems.SortDescriptions.Add(
        new SortDescription(nameof(ToolPanelEffectControlViewModel.EffectDisplayName),
          ListSortDirection.Ascending));
    }

    private bool StringContainsIgnoreCase(string input, string lookingFor)
    {
      return input.Contains(lookingFor, StringComparison.InvariantCultureIgnoreCase);
    }

    private bool ToolItemFilter(object obj)
    {
      if (obj == null)
      {
        throw new ArgumentNullException(nameof(obj));
      }

      var viewModel = (ToolPanelEffectControlViewModel) obj;

      bool SearchQueryMatches()
      {
        // A null or empty query lets every item through; otherwise a query such as "blu" matches
        // "Blur" regardless of case.
        return string.IsNullOrEmpty(SearchQuery) ||
               StringContainsIgnoreCase(viewModel.EffectDisplayName, SearchQuery);
      }

      return SearchQueryMatches();
    }

    public void SyncUp(IList<ToolPanelEffectControlViewModel> toolItems)
    {
      // ToList snapshots the difference before AddItem changes _toolItems, which the lazy Except
      // would still be reading.
      foreach (var toolItem in toolItems.Except(_toolItems).ToList())
      {
        AddItem(toolItem);
      }

      foreach (var toolItem in _toolItems.Except(toolItems).ToList())
      {
        RemoveItem(toolItem);
      }

      ToolItems.Refresh();
    }

    private void AddItem(ToolPanelEffectControlViewModel toolItem)
    {
      toolItem.PresetableItemViewModel.PresetableItemDeleted += OnToolItemDeleted;
      toolItem.ToolItemRenamed += OnToolItemRenamed;
      _toolItems.Add(toolItem);
    }

    private void RemoveItem(ToolPanelEffectControlViewModel toolItem)
    {
      toolItem.PresetableItemViewModel.PresetableItemDeleted -= OnToolItemDeleted;
      toolItem.ToolItemRenamed -= OnToolItemRenamed;
      _toolItems.Remove(toolItem);
    }

    public IFavoriteable FindItem(string id)
    {
      return _toolItems?.FirstOrDefault(ti => ti.FavoriteViewModel.Id.Equals(id));
    }

    private void OnToolItemDeleted(object sender, PresetableItemDeletedEventArgs e)
    {
      // ItemDeleted is raised before the lookup, so it fires even when no item has the deleted
      // file path.
      ItemDeleted?.Invoke(this, EventArgs.Empty);
      var toolItem = _toolItems.FirstOrDefault(ti => ti.FilePath.Equals(e.FilePath));

      if (toolItem == null)
      {
        return;
      }

      if (toolItem.FavoriteViewModel.IsFavorited)
      {
        toolItem.FavoriteViewModel.IsFavoritedCommand.Execute(false);
      }

      RemoveItem(toolItem);
      ToolItems.Refresh();
    }

    private void OnToolItemRenamed(object sender, ToolItemRenamedEventArgs e)
    {
      ToolItems.Refresh();
    }

    public ICollectionView ToolItems { get; }

    private string _searchQuery;

    public string SearchQuery
    {
      get => _searchQuery;
      set
      {
        if (SetProperty(ref _searchQuery, value))
        {
          ToolItems.Refresh();
        }
      }
    }
  }
}
