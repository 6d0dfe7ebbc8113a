/*
 * Connects the drag-and-drop events of a FrameworkElement to a DropFromExplorerBehaviorLogic
 * object, which chooses the drag effect and performs the import. On DragEnter, a check from
 * DragHelper gates the drag. When the check passes, a fresh logic object is built from the current
 * DragState, PathHelper and AllowMultipleDropFormats values and kept for the rest of that drag.
 * Each handler wraps the event's effects, handled flag, data and AllowedDropFormats in a
 * DropFromExplorerEventData and passes it to the logic. It then copies the resulting effect and
 * handled flag back onto the WPF event arguments.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Drags;
using WPFSharedFiles.Paths;

namespace WPFCommonFiles.AttachedBehaviors
{
	[ExcludeFromCodeCoverage]
	public class DropFromExplorerBehavior : Behavior<FrameworkElement>
	{
		/// <summary>
		/// Logic for the drag in progress. It stays null until the first drag that passes the
		/// DragEnter check, and while it is null the other handlers skip the logic call.
		/// </summary>
		private DropFromExplorerBehaviorLogic _dropProjectFromExplorerBehaviorLogic = null;

		#region DependencyProperties

		/// <summary>
		/// None of these registrations supplies metadata, so AllowedDropFormats, DragState and
		/// PathHelper default to null and AllowMultipleDropFormats defaults to false.
		/// </summary>
		public static readonly DependencyProperty AllowedDropFormatsProperty = DependencyProperty.Register("AllowedDropFormats", typeof(IEnumerable<ExplorerDragDropFormat>), typeof(DropFromExplorerBehavior), null);
		public static readonly DependencyProperty DragStateProperty = DependencyProperty.Register("DragState", typeof(IDragState), typeof(DropFromExplorerBehavior), null);
		public static readonly DependencyProperty PathHelperProperty = DependencyProperty.Register("PathHelper", typeof(IPathHelper), typeof(DropFromExplorerBehavior), null);
		public static readonly DependencyProperty AllowMultipleDropFormatsProperty = DependencyProperty.Register(nameof(AllowMultipleDropFormats), typeof(bool), typeof(DropFromExplorerBehavior), null);

		#endregion

		protected override void OnAttached()
		{
			AssociatedObject.DragEnter += OnDragEnter;
			AssociatedObject.DragOver += OnDragOver;
			AssociatedObject.DragLeave += OnDragLeave;
			AssociatedObject.Drop += OnDrop;
		}

		public IEnumerable<ExplorerDragDropFormat> AllowedDropFormats
		{
			get { return (IEnumerable<ExplorerDragDropFormat>)GetValue(AllowedDropFormatsProperty); }
			set { SetValue(AllowedDropFormatsProperty, value); }
		}

		public IDragState DragState
		{
			get { return (IDragState)GetValue(DragStateProperty); }
			set { SetValue(DragStateProperty, value); }
		}

		public IPathHelper PathHelper
		{
			get { return (IPathHelper)GetValue(PathHelperProperty); }
			set { SetValue(PathHelperProperty, value); }
		}

		public bool AllowMultipleDropFormats
		{
			get { return (bool)GetValue(AllowMultipleDropFormatsProperty); }
			set { SetValue(AllowMultipleDropFormatsProperty, value); }
		}

		private void OnDragEnter(object sender, DragEventArgs args)
		{
			if( !Helpers.DragHelper.IsValidExplorerDrag(AssociatedObject) )
			{
				// A drag that fails the check leaves the event arguments untouched.
				return;
			}

			// A new object is built on each valid entry, so values bound since the previous drag
			// are used. The constructor throws ArgumentNullException if DragState or PathHelper is
			// unset, so both must be bound before a valid drag reaches the element.
			_dropProjectFromExplorerBehaviorLogic = new DropFromExplorerBehaviorLogic(DragState, PathHelper, AllowMultipleDropFormats);

			DropFromExplorerEventData dropFromExplorerEventData = new DropFromExplorerEventData(args.Effects, args.Handled, args.Data, AllowedDropFormats);
			_dropProjectFromExplorerBehaviorLogic?.DragEnter(dropFromExplorerEventData);
			TranslateProjectDragEventDataToDragEventArgs(args, dropFromExplorerEventData);
		}

		private void OnDragOver(object sender, DragEventArgs args)
		{
			DropFromExplorerEventData dropFromExplorerEventData = new DropFromExplorerEventData(args.Effects, args.Handled, args.Data, AllowedDropFormats);
			_dropProjectFromExplorerBehaviorLogic?.DragOver(dropFromExplorerEventData);
			TranslateProjectDragEventDataToDragEventArgs(args, dropFromExplorerEventData);
		}

		private void OnDragLeave(object sender, DragEventArgs args)
		{
			DropFromExplorerEventData dropFromExplorerEventData = new DropFromExplorerEventData(args.Effects, args.Handled, args.Data, AllowedDropFormats);
			_dropProjectFromExplorerBehaviorLogic?.DragLeave(dropFromExplorerEventData);
			TranslateProjectDragEventDataToDragEventArgs(args, dropFromExplorerEventData);

		}

		private void OnDrop(object sender, DragEventArgs args)
		{
			DropFromExplorerEventData dropFromExplorerEventData = new DropFromExplorerEventData(args.Effects, args.Handled, args.Data, AllowedDropFormats);
			// Activates the window that contains the element before the import runs, which brings
			// that window to the foreground after a drop.
			AssociatedObject.FindVisualAncestor<Window>().Activate();
			_dropProjectFromExplorerBehaviorLogic?.Drop(dropFromExplorerEventData);
			TranslateProjectDragEventDataToDragEventArgs(args, dropFromExplorerEventData);
		}

		/// <summary>
		/// Effects sets the cursor feedback that WPF shows to the drag source, and Handled stops
		/// further routing of the event, so both are copied back after every logic call.
		/// </summary>
		private void TranslateProjectDragEventDataToDragEventArgs(DragEventArgs args, DropFromExplorerEventData dropFromExplorerEventData)
		{
			args.Effects = dropFromExplorerEventData.DragDropAction;
			args.Handled = dropFromExplorerEventData.Handled;
		}
	}
}
