/*
 * Lets caption files be dropped on an element whose DataContext is a CaptionsViewModel. OnAttached
 * wires all four drag events. The handlers share two pieces of state: the paths in
 * _ValidCaptionFiles and the _IsValidCaptionDrag flag. DragOver claims the event only for a valid
 * drag. DragLeave and Drop both clear the view model's IsDraggingValidFile indicator, and Drop
 * imports each stored path before emptying the list.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCamtasia.ViewModel;
using WPFSharedFiles.Paths;

namespace WPFCamtasia.AttachedBehaviors
{
    public partial class CaptionFileDropBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Paths accepted for the current drag. The list is cleared on leave and after an accepted
        /// drop, so the next drag starts empty.
        /// </summary>
        List<string> _ValidCaptionFiles   = new List<string>();
        bool         _IsValidCaptionDrag;

        protected override void OnAttached()
        {
            AssociatedObject.DragEnter += OnDragEnter;
            AssociatedObject.DragOver  += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
            AssociatedObject.Drop      += OnDrop;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DragEnter -= OnDragEnter;
            AssociatedObject.DragOver  -= OnDragOver;
            AssociatedObject.DragLeave -= OnDragLeave;
            AssociatedObject.Drop      -= OnDrop;
        }

        /// <summary>
        /// Registered with no default, so PathHelper is null until something binds or sets it.
        /// </summary>
        public static readonly DependencyProperty PathHelperProperty = DependencyProperty.Register(
            "PathHelper", typeof(IPathHelper), typeof(CaptionFileDropBehavior));

        public IPathHelper PathHelper
        {
            get => (IPathHelper)GetValue(PathHelperProperty);
            set => SetValue(PathHelperProperty, value);
        }

        CaptionsViewModel CaptionsVM => AssociatedObject.DataContext as CaptionsViewModel;

        void OnDragOver(object sender, DragEventArgs e)
        {
            // Marked handled only for a valid caption drag; any other drag keeps bubbling to
            // ancestors unhandled.
            if (_IsValidCaptionDrag)
                e.Handled = true;
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            CaptionsVM.IsDraggingValidFile = false;
            _ValidCaptionFiles.Clear();
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            CaptionsVM.IsDraggingValidFile = false;
            // The indicator is cleared before the validity check, so it resets even when the drop
            // is rejected.
            if (!_IsValidCaptionDrag)
                return;

            foreach (string path in _ValidCaptionFiles)
            {
                // Each path is imported by its own call, in list order. Dropping two files
                // therefore means two imports.
                CaptionsVM.ImportCaptionsFromFile(path);
            }

            e.Handled = true;

            _ValidCaptionFiles.Clear();
        }
    }
}
