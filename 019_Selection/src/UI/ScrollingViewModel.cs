using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI;

/// <summary>
/// View Model supporting a view of the scrolling state either of an individual element or overall window.
/// </summary>
public class ScrollingViewModel : ViewModelBase
{
#region Private Data Members

	/// <summary>
	/// IsAllowed is stored and raised independently of Scrollable; nothing here ties the two
	/// together.
	/// </summary>
	private bool             _isAllowed;
	private ScrollDirections _scrollable;
	private ScrollDirections _highlightingScrollDirections;
	private ICommand         _updateHighlightingScrollDirectionCommand;
	private ICommand         _scrollCommand;

#endregion

#region Public Properties

	public bool IsAllowed
	{
		get => _isAllowed;
		set => SetProperty(ref _isAllowed, value);
	}

	public ScrollDirections Scrollable
	{
		get => _scrollable;
		set
		{
			// The derived flags below are computed from Scrollable, so bindings to them only
			// refresh because each is raised here whenever Scrollable actually changes.
			if (SetProperty(ref _scrollable, value))
			{
				OnPropertyChanged(nameof(IsVerticalScrollable));
				OnPropertyChanged(nameof(IsBothScrollable));
				OnPropertyChanged(nameof(IsHorizontalScrollable));
				OnPropertyChanged(nameof(IsScrollable));
			}
		}
	}

	public bool IsHorizontalScrollable => _scrollable.HasFlag(ScrollDirections.Horizontal);
	public bool IsVerticalScrollable => _scrollable.HasFlag(ScrollDirections.Vertical);
	public bool IsBothScrollable => _scrollable.HasFlag(ScrollDirections.Horizontal) && _scrollable.HasFlag(ScrollDirections.Vertical);
	public bool IsScrollable => _scrollable.HasFlag(ScrollDirections.Horizontal) || _scrollable.HasFlag(ScrollDirections.Vertical);

	/// <summary>
	/// One of the ScrollDirection values, taking priority in the order of:
	///
	/// Both (if both vertical and horizontal are scrollable)
	/// Vertical (if vertical scrolling is scrollable)
	/// Horizontal (if horizontal scrolling is scrollable)
	/// None (default).
	///
	/// If none of the above applies.
	/// </summary>
	public ScrollDirections BestAvailableScrollDirection
	{
		// Both is checked first because a value with both flags also satisfies the vertical and
		// horizontal tests; reordering would never yield Both.
		get
		{
			var result = ScrollDirections.None;

			if (IsBothScrollable)
			{
				result = ScrollDirections.Both;
			}
			else if (IsVerticalScrollable)
			{
				result = ScrollDirections.Vertical;
			}
			else if (IsHorizontalScrollable)
			{
				result = ScrollDirections.Horizontal;
			}

			return result;
		}
	}

	public ScrollDirections HighlightingScrollDirections
	{
		get => _highlightingScrollDirections;
		set
		{
			// The three derived highlight flags read this field, so each must be raised here or
			// bound views keep stale values.
			if (SetProperty(ref _highlightingScrollDirections, value))
			{
				OnPropertyChanged(nameof(IsHighlightingVerticalScrollDirection));
				OnPropertyChanged(nameof(IsHighlightingHorizontalScrollDirection));
				OnPropertyChanged(nameof(IsNotHighlightingScrollDirection));
			}
		}
	}

	/// <summary>
	/// True for None and for any value carrying neither the Vertical nor the Horizontal flag.
	/// </summary>
	public bool IsNotHighlightingScrollDirection => !IsHighlightingVerticalScrollDirection && !IsHighlightingHorizontalScrollDirection;
	public bool IsHighlightingVerticalScrollDirection => _highlightingScrollDirections.HasFlag(ScrollDirections.Vertical);
	public bool IsHighlightingHorizontalScrollDirection => _highlightingScrollDirections.HasFlag(ScrollDirections.Horizontal);

	public ICommand UpdateHighlightingScrollDirectionCommand
	{
		get => _updateHighlightingScrollDirectionCommand;
		set => SetProperty(ref _updateHighlightingScrollDirectionCommand, value);
	}

	public ICommand ScrollCommand
	{
		get => _scrollCommand;
		set => SetProperty(ref _scrollCommand, value);
	}

#endregion
}
