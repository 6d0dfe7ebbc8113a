/*
 * Freezes the data context's history while the attached element is being edited. Mouse-down,
 * focus, focus-loss and data-context events are forwarded to a FreezeHistoryOnFocusBehaviorLogic.
 * That logic is built lazily from the data context's IHistoryFreezer and the element's
 * FreezeCategory.Category value. Until the data context implements IHistoryFreezerProvider, no
 * logic exists and every event is ignored.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using InteropDependencies.Project;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.Interfaces;
using FreezeType = InteropDependencies.Project.FreezeType;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class FreezeHistoryOnFocusBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            // The final true lets mouse downs that child controls have already marked handled
            // still reach this handler.
            AssociatedObject.AddHandler(Mouse.PreviewMouseDownEvent,
                new MouseButtonEventHandler(AttachedElementPreviewMouseDown), true);
            AssociatedObject.GotFocus += AttachedElementGotFocus;
            AssociatedObject.GotKeyboardFocus += AttachedElementGotFocus;
            AssociatedObject.LostFocus += AttachedElementLostFocus;
            AssociatedObject.LostKeyboardFocus += AttachedElementLostFocus;
            AssociatedObject.DataContextChanged += DataContextChanged;
        }

        private void DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CreateLogicIfNecessary();
        }

        private void AttachedElementPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            CreateLogicIfNecessary();
            _logic?.FreezeHistoryOnMouseDown();
        }

        private void AttachedElementGotFocus(object sender, RoutedEventArgs e)
        {
            CreateLogicIfNecessary();
            _logic?.FreezeHistoryOnFocus();
        }

        private void AttachedElementLostFocus(object sender, RoutedEventArgs e)
        {
            // No logic is created on loss of focus, since nothing can have been frozen without
            // one.
            _logic?.UnfreezeHistoryOnUnfocus();
        }

        private void CreateLogicIfNecessary()
        {
            // Once created, the logic is kept even if the data context later changes to another
            // provider.
            if (_logic != null || !(AssociatedObject.DataContext is IHistoryFreezerProvider historyFreezerProvider))
                return;

            _logic = new FreezeHistoryOnFocusBehaviorLogic(historyFreezerProvider.HistoryFreezer,
                (FreezeType)AssociatedObject.GetValue(FreezeCategory.CategoryProperty));
        }

        private FreezeHistoryOnFocusBehaviorLogic _logic;
    }
}
