/*
 * Keeps LivePreviewItem in step with a combo box. It holds the selected item, switches to
 * whichever item is highlighted while the list is browsed, and returns to the selection when the
 * drop-down closes. Each time item containers are generated, a notifier is hooked to every
 * container's IsHighlighted property. The notifiers are kept in a list so that detaching can
 * unhook them. OnDetaching relies on the fields that OnAttached sets.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using WPFCommonFiles.AttachedBehaviors;

namespace WPFCamtasia.ProjectSettings
{
	/// <summary>
	/// Behavior that shows the selected combo box item in a live preview.
	/// </summary>
	public class ComboBoxLivePreviewBehavior : Behavior<ComboBox>
	{
		/// <summary>
		/// The default value is a single shared new object, which equals no item until a selection
		/// or a highlight replaces it.
		/// </summary>
		public static readonly DependencyProperty LivePreviewItemProperty = DependencyProperty.Register(
			nameof(LivePreviewItem), typeof(object), typeof(ComboBoxLivePreviewBehavior), new FrameworkPropertyMetadata(new object()));


		public object LivePreviewItem
		{
			get { return GetValue(LivePreviewItemProperty); }
			set { SetValue(LivePreviewItemProperty, value); }
		}


		private ComboBox _attachedElement;

		private List<PropertyChangeNotifier> _itemHighlightedPropertyNotifiers;

		protected override void OnAttached()
		{
			_attachedElement = AssociatedObject;
			_attachedElement.DropDownClosed += DropDownClosed;
			_attachedElement.SelectionChanged += OnSelectionChanged;
			_attachedElement.ItemContainerGenerator.StatusChanged += StatusChanged;
			_itemHighlightedPropertyNotifiers = new List<PropertyChangeNotifier>();
		}

		protected override void OnDetaching()
		{
			_attachedElement.DropDownClosed -= DropDownClosed;
			_attachedElement.SelectionChanged -= OnSelectionChanged;
			_attachedElement.ItemContainerGenerator.StatusChanged -= StatusChanged;
			if (_itemHighlightedPropertyNotifiers != null)
			{
				foreach (var propertyNotifier in _itemHighlightedPropertyNotifiers)
				{
					propertyNotifier.ValueChanged -= OnItemHighlighted;
				}
				_itemHighlightedPropertyNotifiers.Clear();
			}
		}

		private void DropDownClosed(object sender, EventArgs e)
		{
			// Restores the committed selection after highlighting has moved the preview while the
			// user browsed the list.
			if (!_attachedElement.IsDropDownOpen)
			{
				LivePreviewItem = _attachedElement.SelectedItem;
			}
		}

		private void StatusChanged(object sender, EventArgs e)
		{
			if (sender is ItemContainerGenerator containerGenerator)
			{
				if (containerGenerator.Status == GeneratorStatus.ContainersGenerated)
				{
					// Walks the indexes up from 0 until ContainerFromIndex returns null, which is
					// past the last generated container.
					int index = 0;
					while (true)
					{
						var container = containerGenerator.ContainerFromIndex(index++);
						if (container == null)
						{
							break;
						}
						var propertyNotifier = new PropertyChangeNotifier(container, ComboBoxItem.IsHighlightedProperty);
						propertyNotifier.ValueChanged += OnItemHighlighted;
						_itemHighlightedPropertyNotifiers.Add(propertyNotifier);
					}
				}
			}
		}

		private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			LivePreviewItem = _attachedElement.SelectedItem;
		}

		private void OnItemHighlighted(object sender, EventArgs e)
		{
			// Only a container that gains highlight updates the preview, and losing highlight is
			// ignored; the container's DataContext is the data item it shows.
			if (((sender as PropertyChangeNotifier)?.PropertySource as ComboBoxItem) is ComboBoxItem item && item.IsHighlighted)
			{
				LivePreviewItem = item.DataContext;
			}
		}
	}
}
