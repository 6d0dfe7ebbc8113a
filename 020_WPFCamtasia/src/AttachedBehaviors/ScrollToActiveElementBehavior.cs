/*
 * Keeps a bin item's element in view. The element is brought into view on attach, when its view
 * model reports a selection change while selected, and when it becomes visible while it is the
 * first selected media. Handlers are unhooked on Unload and hooked again on Load.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.AttachedBehaviors
{
	public class ScrollToActiveElementBehavior : Behavior<FrameworkElement>
	{
		protected override void OnAttached()
		{
			AssociatedObject.BringIntoView();

			AssociatedObject.IsVisibleChanged += OnVisibilityChanged;
			AssociatedObject.Unloaded += OnUnloaded;
			AssociatedObject.Loaded += OnLoaded;

			if (binItemVM != null)
			{
				binItemVM.SelectionChanged += OnSelected;
			}
		}

		protected void OnVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (binItemVM == null) return;

			if ((bool)e.NewValue)
			{
				if (binItemVM.SelectionState.IsFirstSelectedMedia(binItemVM))
				{
					AssociatedObject.BringIntoView();
				}
			}
		}

		protected void OnSelected(object sender, EventArgs e)
		{
			if (binItemVM != null && binItemVM.IsSelected)
			{
				AssociatedObject.BringIntoView();
			}
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Unhooking first stops a repeated Load from subscribing the same handlers twice.
			OnUnloaded(sender, e);
			AssociatedObject.IsVisibleChanged += OnVisibilityChanged;
			AssociatedObject.Unloaded += OnUnloaded;

			if (binItemVM != null)
			{
				binItemVM.SelectionChanged += OnSelected;
			}
		}

		protected void OnUnloaded(object sender, EventArgs e)
		{
			AssociatedObject.IsVisibleChanged -= OnVisibilityChanged;
			AssociatedObject.Unloaded -= OnUnloaded;

			if (binItemVM != null)
			{
				binItemVM.SelectionChanged -= OnSelected;
			}
		}

		/// <summary>
		/// This is read from the current DataContext on each access. When the DataContext is not a
		/// BinItemViewModel, it is null and the view-model handlers are neither hooked nor run.
		/// </summary>
		private BinItemViewModel binItemVM => AssociatedObject.DataContext as BinItemViewModel;
	}
}
