/*
 * Drives rubber-band selection of bin items from a drag rectangle. Setting SelectionIsOpen to true
 * calls StartSelection, which snapshots the starting selection and sets the dragging flag. After
 * that, each size change of the rectangle runs ChangeSelectionArea, which finds the items under
 * the rectangle and updates their IsSelected flags relative to that snapshot. Setting
 * SelectionIsOpen to false ends the drag. Each of these steps does nothing unless both
 * MultiSelectRectangleManager and BinContainer are non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFCommonFiles.Library;
using WPFCommonFiles.ViewModel;
using NeverTranslateNS;
using WPFCommonControls;

namespace WPFCamtasia.ToolPanel
{
    public partial class BinItemMultiSelectRectangle
	{
		public static readonly DependencyProperty MultiSelectRectangleManagerProperty =
			DependencyProperty.Register("MultiSelectRectangleManager", typeof(MultiSelectRectangleManagerBase), typeof(BinItemMultiSelectRectangle), (new PropertyMetadata(null)));

		public static readonly DependencyProperty BinContainerProperty =
			DependencyProperty.Register("BinContainer", typeof(FrameworkElement), typeof(BinItemMultiSelectRectangle), (new PropertyMetadata(null)));

		/// <summary>
		/// Toggling this starts or ends a drag, through OnSelectionIsOpenChanged.
		/// </summary>
		public static readonly DependencyProperty SelectionIsOpenProperty =
			DependencyProperty.Register("SelectionIsOpen", typeof(bool), typeof(BinItemMultiSelectRectangle), (new PropertyMetadata(false, OnSelectionIsOpenChanged)));

		/// <summary>
		/// SelectionTop, SelectionLeft, SelectionWidth and SelectionHeight give the rectangle in
		/// this control's coordinates, and ChangeSelectionArea translates them into BinContainer
		/// space.
		/// </summary>
		public static readonly DependencyProperty SelectionTopProperty =
		DependencyProperty.Register("SelectionTop", typeof(double), typeof(BinItemMultiSelectRectangle), (new PropertyMetadata(0.0)));

		public static readonly DependencyProperty SelectionLeftProperty =
			DependencyProperty.Register("SelectionLeft", typeof(double), typeof(BinItemMultiSelectRectangle), (new PropertyMetadata(0.0)));

		public static readonly DependencyProperty SelectionWidthProperty =
			DependencyProperty.Register("SelectionWidth", typeof(double), typeof(BinItemMultiSelectRectangle), (new PropertyMetadata(0.0)));

		public static readonly DependencyProperty SelectionHeightProperty =
			DependencyProperty.Register("SelectionHeight", typeof(double), typeof(BinItemMultiSelectRectangle), (new PropertyMetadata(0.0)));

		/// <summary>
		/// When true, hits are found by walking the visual tree for tree item grids instead of by
		/// hit testing.
		/// </summary>
		public static readonly DependencyProperty IsAssetLibraryTreeProperty =
			DependencyProperty.Register("IsAssetLibraryTree", typeof(bool), typeof(BinItemMultiSelectRectangle), (new PropertyMetadata(false)));

		private bool _dragging;
		/// <summary>
		/// Items that were under the rectangle on the previous update, or null when there were
		/// none; HandleMediaPreviouslyWithinBounds uses it to restore items the rectangle has left.
		/// </summary>
		private IEnumerable<BinItemViewModel> _lastMediaWithinRectangle;
		/// <summary>
		/// Selection as it stood when the drag began; covered items are compared against it.
		/// </summary>
		private IEnumerable<BinItemViewModel> _originalSelection;

		public BinItemMultiSelectRectangle()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The container's DataContext supplies the selection, and the as cast yields null when
		/// that DataContext is not an ISelectionState.
		/// </summary>
		private ISelectionState SelectionState { get { return BinContainer.DataContext as ISelectionState; } }

		/// <summary>
		/// Hit-test filter: an element counts only when it is a FrameworkElement whose DataContext
		/// is a BinItemViewModel.
		/// </summary>
		static private bool IsMediaSource(DependencyObject obj)
		{
			var frameworkElement = obj as FrameworkElement;
			return null == frameworkElement ? false : frameworkElement.DataContext is BinItemViewModel;
		}

		private void MultiSelectRectSizeChanged(object sender, EventArgs e)
		{
			ChangeSelectionArea();
		}

		private void StartSelection()
		{
			if (MultiSelectRectangleManager == null || BinContainer == null)
				return;

			// Without the multi-select key, a new drag starts from an empty selection; with the
			// key held, the existing selection is kept and becomes the base that covered items are
			// toggled against.
			if (!KeyboardUtil.IsMultipleSelectionKeyDown())
				SelectionState.ClearSelectedItems(null);
			_originalSelection = SelectionState.SelectedItemsAsBinViewModels;

			_dragging = true;
		}

		private void ChangeSelectionArea()
		{
			if (MultiSelectRectangleManager == null || BinContainer == null)
				return;
			if (!_dragging)
				return;

			// Releasing the key in the middle of a drag drops the snapshot, so from then on
			// covered items are simply selected instead of toggled.
			if (!KeyboardUtil.IsMultipleSelectionKeyDown() && _originalSelection.Any())
				_originalSelection = new List<BinItemViewModel>();

			var selectionRect = new Rect(SelectionLeft, SelectionTop, SelectionWidth, SelectionHeight);
			selectionRect = this.TranslateBounds(selectionRect, BinContainer);

			// Clips the rectangle to the container, so the part outside it matches nothing; for
			// example, (-10,5,50,20) in a 100x100 container becomes (0,5,40,20).
			selectionRect.Intersect(new Rect(0, 0, BinContainer.ActualWidth, BinContainer.ActualHeight));

			List<FrameworkElement> mediasUnderRect;
			if (IsAssetLibraryTree)
			{
				mediasUnderRect = new List<FrameworkElement>();
				FindElementsUnderInLibraryTreeview(selectionRect, BinContainer, mediasUnderRect);
			}
			else mediasUnderRect = BinContainer.FindElementsInHostCoordinates<FrameworkElement>(selectionRect, IsMediaSource, IsMediaSource).ToList();

			// Nothing is covered now and nothing was covered last time, so no flags need to
			// change.
			if (mediasUnderRect.Count == 0 && _lastMediaWithinRectangle == null)
				return;

			var mediasUnderRectTyped = mediasUnderRect.FindAll(binItem => binItem.DataContext is BinItemViewModel).Select(binItem => binItem.DataContext as BinItemViewModel).ToList();
			HandleMediaWithinBounds(mediasUnderRectTyped);
			HandleMediaPreviouslyWithinBounds(mediasUnderRectTyped);
			// Storing null instead of an empty list is what lets the early return above skip later
			// empty updates.
			_lastMediaWithinRectangle = mediasUnderRectTyped.Count > 0 ? mediasUnderRectTyped : null;
		}

		private void FindElementsUnderInLibraryTreeview(Rect rect, FrameworkElement elementToCheck, ICollection<FrameworkElement> returnList)
		{
			// Keeps only visible grids with the given name whose DataContext is an AssetViewModel
			// and whose bounds, in BinContainer space, intersect the rectangle.
			foreach (Grid child in elementToCheck.FindChildrenInVisualTree<Grid>(child => (child as Grid).Name == NeverTranslateClass.NeverTranslate("treeviewItemGrid")))
			{
				if (child.IsVisible && child.DataContext is AssetViewModel)
				{
					if (child.GetBounds(BinContainer).IntersectsWith(rect))
					{
						returnList.Add(child);
					}
				}
			}
		}

		/// <summary>
		/// Example: with original selection {A}, A selected and B not, a rectangle covering both
		/// deselects A and selects B.
		/// </summary>
		private void HandleMediaWithinBounds(IEnumerable<BinItemViewModel> mediasUnderRect)
		{
			foreach (var mediaWithinBounds in mediasUnderRect)
			{
				if (_originalSelection.Any())
				{
					if (_originalSelection.Contains(mediaWithinBounds) && mediaWithinBounds.IsSelected)
						mediaWithinBounds.IsSelected = false;
					else if (!_originalSelection.Contains(mediaWithinBounds) && !mediaWithinBounds.IsSelected)
						mediaWithinBounds.IsSelected = true;
				}
				else
				{
					if (!mediaWithinBounds.IsSelected)
						mediaWithinBounds.IsSelected = true;
				}
			}
		}

		/// <summary>
		/// Items that have left the rectangle go back to their starting state: items in the
		/// snapshot become selected again and the rest are cleared. Continuing the example, if the
		/// rectangle shrinks to cover only B, A is selected again.
		/// </summary>
		private void HandleMediaPreviouslyWithinBounds(IEnumerable<BinItemViewModel> mediasUnderRect)
		{
			if (_lastMediaWithinRectangle != null)
			{
				foreach (var mediaWizBounds in _lastMediaWithinRectangle)
				{
					if (_originalSelection.Any())
					{
						if (_originalSelection.Contains(mediaWizBounds) && !mediasUnderRect.Contains(mediaWizBounds))
							mediaWizBounds.IsSelected = true;
						else if (!_originalSelection.Contains(mediaWizBounds) && !mediasUnderRect.Contains(mediaWizBounds))
							mediaWizBounds.IsSelected = false;
					}
					else
					{
						if (!mediasUnderRect.Contains(mediaWizBounds))
							mediaWizBounds.IsSelected = false;
					}
				}
			}
		}

		/// <summary>
		/// Clears the drag state but keeps _originalSelection, which the next StartSelection
		/// replaces.
		/// </summary>
		private void EndSelection()
		{
			if (MultiSelectRectangleManager == null || BinContainer == null)
				return;

			_dragging = false;
			_lastMediaWithinRectangle = null;
		}

		public MultiSelectRectangleManagerBase MultiSelectRectangleManager
		{
			get { return (MultiSelectRectangleManagerBase)GetValue(MultiSelectRectangleManagerProperty); }
			set { SetValue(MultiSelectRectangleManagerProperty, value); }
		}

		public FrameworkElement BinContainer
		{
			get { return (FrameworkElement)GetValue(BinContainerProperty); }
			set { SetValue(BinContainerProperty, value); }
		}

		public bool SelectionIsOpen
		{
			get { return (bool)GetValue(SelectionIsOpenProperty); }
			set { SetValue(SelectionIsOpenProperty, value); }
		}

		private static void OnSelectionIsOpenChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var multiSelectRect = (BinItemMultiSelectRectangle)sender;
			if ((bool)e.NewValue)
				multiSelectRect.StartSelection();
			else
				multiSelectRect.EndSelection();
		}

		public double SelectionTop
		{
			get { return (double)GetValue(SelectionTopProperty); }
			set { SetValue(SelectionTopProperty, value); }
		}

		public double SelectionLeft
		{
			get { return (double)GetValue(SelectionLeftProperty); }
			set { SetValue(SelectionLeftProperty, value); }
		}

		public double SelectionWidth
		{
			get { return (double)GetValue(SelectionWidthProperty); }
			set { SetValue(SelectionWidthProperty, value); }
		}

		public double SelectionHeight
		{
			get { return (double)GetValue(SelectionHeightProperty); }
			set { SetValue(SelectionHeightProperty, value); }
		}

		public bool IsAssetLibraryTree
		{
			get { return (bool)GetValue(IsAssetLibraryTreeProperty); }
			set { SetValue(IsAssetLibraryTreeProperty, value); }
		}
	}
}
