/*
 * Attaches to a window and hands its drag-and-drop events for files dragged from the shell to a
 * separate logic object. For each event, the args' effects, handled flag and data are packed with
 * the allowed drop formats into a DropFromExplorerEventData and passed to the logic. The action
 * and handled flag it leaves are then copied back onto the WPF args. A drag enter that passes
 * DragHelper's check creates a fresh logic object, so the over, leave and drop calls of that drag
 * share its state. Before the first such enter, the other handlers only copy the event data's
 * values back.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Helpers;
using WPFSharedFiles;

namespace WPFCamtasia.EditorWindow
{
    [ExcludeFromCodeCoverage]
    public class MainWindowDropFromExplorerBehavior : Behavior<Window>
    {
        /// <summary>
        /// The drop formats passed to the logic with every event; their order decides which format
        /// a drag uses.
        /// </summary>
        public static readonly DependencyProperty AllowedDropFormatsProperty =
            DependencyProperty.Register("AllowedDropFormats", typeof(IEnumerable<ExplorerDragDropFormat>),
                typeof(MainWindowDropFromExplorerBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Shared state that the logic flags while a shell drag is over the window. It must be set
        /// before a drag enters, because the logic constructor throws on null.
        /// </summary>
        public static readonly DependencyProperty DragStateProperty =
            DependencyProperty.Register("DragState", typeof(IDragState),
                typeof(MainWindowDropFromExplorerBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Replaced on each accepted drag enter and kept afterwards, so later events of the same
        /// drag reuse the format and files it stored.
        /// </summary>
        private MainWindowDropFromExplorerBehaviorLogic
            _dropProjectFromExplorerBehaviorLogic;

        protected override void OnAttached()
        {
            AssociatedObject.DragEnter += OnDragEnter;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
            AssociatedObject.Drop += OnDrop;
        }

        public IEnumerable<ExplorerDragDropFormat> AllowedDropFormats
        {
            get => (IEnumerable<ExplorerDragDropFormat>) GetValue(AllowedDropFormatsProperty);
            set => SetValue(AllowedDropFormatsProperty, value);
        }

        public IDragState DragState
        {
            get => (IDragState) GetValue(DragStateProperty);
            set => SetValue(DragStateProperty, value);
        }

        private void OnDragEnter(object sender, DragEventArgs args)
        {
            // Drags that DragHelper rejects leave the args untouched and keep any earlier logic
            // object.
            if (!DragHelper.IsValidExplorerDrag(AssociatedObject))
                return;

            // The window wrapper lets Drop bring the main window to the front.
            _dropProjectFromExplorerBehaviorLogic =
                new MainWindowDropFromExplorerBehaviorLogic(DragState, new ApplicationMainWindowWrapper());

            var dragEventData = new DropFromExplorerEventData(args.Effects, args.Handled, args.Data,
                AllowedDropFormats);

            _dropProjectFromExplorerBehaviorLogic?.DragEnter(dragEventData);
            // Writes the logic's chosen effect back, so WPF shows either a copy or a no-drop
            // cursor for the drag.
            TranslateProjectDragEventDataToDragEventArgs(args, dragEventData);
        }

        private void OnDragOver(object sender, DragEventArgs args)
        {
            var dragEventData = new DropFromExplorerEventData(args.Effects, args.Handled, args.Data,
                AllowedDropFormats);

            _dropProjectFromExplorerBehaviorLogic?.DragOver(dragEventData);
            TranslateProjectDragEventDataToDragEventArgs(args, dragEventData);
        }

        private void OnDragLeave(object sender, DragEventArgs args)
        {
            var dragEventData = new DropFromExplorerEventData(args.Effects, args.Handled, args.Data,
                AllowedDropFormats);

            _dropProjectFromExplorerBehaviorLogic?.DragLeave(dragEventData);
            TranslateProjectDragEventDataToDragEventArgs(args, dragEventData);
        }

        private void OnDrop(object sender, DragEventArgs args)
        {
            var dragEventData = new DropFromExplorerEventData(args.Effects, args.Handled, args.Data,
                AllowedDropFormats);

            _dropProjectFromExplorerBehaviorLogic?.Drop(dragEventData);
            TranslateProjectDragEventDataToDragEventArgs(args, dragEventData);
        }

        /// <summary>
        /// Only the effect and the handled flag flow back to WPF; the logic keeps every other
        /// result to itself.
        /// </summary>
        private void TranslateProjectDragEventDataToDragEventArgs(DragEventArgs args,
            DropFromExplorerEventData dropFromExplorerEventData)
        {
            args.Effects = dropFromExplorerEventData.DragDropAction;
            args.Handled = dropFromExplorerEventData.Handled;
        }
    }
}
