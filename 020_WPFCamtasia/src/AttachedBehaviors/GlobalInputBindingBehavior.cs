/*
 * Adds the default keyboard shortcuts to an element and silences them while focus is in a
 * text-entry or menu control, or while DisableKeyBindings is set. On Loaded, bindings from the
 * default shortcut provider take their keys and modifiers from ShortcutProvider and are added to
 * the element, and later ShortcutsChanged events re-key them in place. Keyboard focus changes and
 * DisableKeyBindings changes both run UpdateKeyBindingState. To suppress, it saves each command
 * and swaps it for NotACommand; to reactivate, it writes the saved commands back. The suppressed
 * flag makes these two steps alternate, so a capture never records NotACommand as an original
 * command.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JetBrains.Annotations;
using Microsoft.Xaml.Behaviors;
using WPFCamtasia.Shortcuts;
using WPFCamtasia.UI;
using WPFCommonFiles.Shortcuts;
using WPFSharedFiles.Shortcuts;

namespace WPFCamtasia.AttachedBehaviors
{
    public class GlobalInputBindingBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Original command for each key binding, captured at suppression time so it can be put back
        /// on reactivation. Keyed by the binding: a key set meanwhile gives it a new gesture.
        /// </summary>
        private Dictionary<InputBinding, ICommand> _CommandBindings;
        /// <summary>
        /// True from a SuppressKeyBindings call until the next ReactivateKeyBindings; it decides
        /// which of the two UpdateKeyBindingState may run.
        /// </summary>
        private bool _bindingsSuppressed;
        /// <summary>
        /// The element most recently reported by PreviewGotKeyboardFocus; it is null before the
        /// first focus change, and null counts as having no input priority.
        /// </summary>
        private IInputElement _focusedElement;
        /// <summary>
        /// Supplies the binding objects added on load; the parameterless constructor uses the
        /// shared DefaultShortcutProvider.Instance.
        /// </summary>
        private readonly IDefaultShortcutProvider _defaultShortcutProvider;

        public static readonly DependencyProperty ShortcutProviderProperty =
            DependencyProperty.Register("ShortcutProvider", typeof(IShortcutProvider), typeof(GlobalInputBindingBehavior));

        public static readonly DependencyProperty DisableKeyBindingsProperty =
            DependencyProperty.Register("DisableKeyBindings", typeof(bool), typeof(GlobalInputBindingBehavior), new PropertyMetadata(false, OnDisableKeyBindingsChanged));

        public IShortcutProvider ShortcutProvider
        {
            get => (IShortcutProvider)GetValue(ShortcutProviderProperty);
            set => SetValue(ShortcutProviderProperty, value);
        }

        public GlobalInputBindingBehavior()
            : this(DefaultShortcutProvider.Instance)
        {
        }

        /// <summary>
        /// Takes the source of default bindings explicitly instead of the shared instance.
        /// </summary>
        public GlobalInputBindingBehavior(IDefaultShortcutProvider defaultShortcutProvider)
        {
            _defaultShortcutProvider = defaultShortcutProvider;
        }

        private bool IsValidKeyBinding(InputBinding binding)
        {
            // Only key bindings with a gesture are touched.
            return binding is KeyBinding && binding.Gesture != null;
        }

        /// <summary>
        /// Only a CamtasiaKeyBinding whose CanBeDisabled is false stays live during a non-forced
        /// suppression; plain KeyBindings can always be disabled.
        /// </summary>
        private bool BindingCanBeDisabled(InputBinding binding)
        {
            if (binding is CamtasiaKeyBinding camtasiaBinding && !camtasiaBinding.CanBeDisabled)
                return false;

            return true;
        }

        protected override void OnAttached()
        {
            AssociatedObject.PreviewGotKeyboardFocus += KeyboardFocusChangedHandler;
            AssociatedObject.Loaded += AssociatedObject_OnLoaded;

            // ShortcutProvider is read once here and has no change callback, so a provider
            // assigned after attaching is never subscribed to.
            if (ShortcutProvider != null)
            {
                ShortcutProvider.ShortcutsChanged += ShortcutProvider_ShortcutsChanged;
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewGotKeyboardFocus -= KeyboardFocusChangedHandler;
            AssociatedObject.Loaded -= AssociatedObject_OnLoaded;

            if (ShortcutProvider != null)
            {
                ShortcutProvider.ShortcutsChanged -= ShortcutProvider_ShortcutsChanged;
            }
        }

        private void AssociatedObject_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The bindings are re-keyed before they join the element's collection, so they never
            // go live with stale gestures.
            var inputBindings = _defaultShortcutProvider.GetDefaultInputBindings();
            UpdateShortcutsForInputBindings(inputBindings);
            AssociatedObject.InputBindings.AddRange(inputBindings);

            // Applies the current focus and DisableKeyBindings state to the bindings that were
            // just added.
            UpdateKeyBindingState();
        }

        private void ShortcutProvider_ShortcutsChanged(object sender, System.EventArgs e)
        {
            // Re-keys in place without touching commands, so this works whether the bindings are
            // suppressed or not.
            UpdateShortcutsForInputBindings(AssociatedObject.InputBindings);
        }

        /// <summary>
        /// Only CamtasiaKeyBinding entries are re-keyed, by looking up their ID; an ID the provider
        /// doesn't know leaves that binding's gesture unchanged.
        /// </summary>
        private void UpdateShortcutsForInputBindings(InputBindingCollection inputBindings)
        {
            foreach (var binding in inputBindings)
            {
                var camtasiaBinding = binding as CamtasiaKeyBinding;
                if (camtasiaBinding == null) continue;

                IShortcut shortcutViewModel = ShortcutProvider.GetShortcutViewModelByID(camtasiaBinding.ID);

                if (shortcutViewModel == null)
                {
                    continue;
                }

                camtasiaBinding.Key = shortcutViewModel.Key;
                camtasiaBinding.Modifiers = shortcutViewModel.Modifiers;
            }
        }

        private void SuppressKeyBindings(bool forceSuppress)
        {
             // A fresh dictionary on each suppression records every key binding that has a
             // gesture, including those left active, so reactivation writes back exactly the
             // commands seen at this moment.
             _CommandBindings = new Dictionary<InputBinding, ICommand>();
             foreach (InputBinding binding in AssociatedObject.InputBindings)
             {
                 if (IsValidKeyBinding(binding))
                 {
                     _CommandBindings.Add(binding, binding.Command);
                     // forceSuppress is true when focus is in a text-entry control. With focus in
                     // a TextBox and DisableKeyBindings false, forceSuppress is true and every
                     // binding, even one marked not disableable, gets NotACommand.
                     if (forceSuppress || BindingCanBeDisabled(binding))
                     {
                         // The binding stays in the collection with its gesture, but pressing it
                         // now does nothing.
                         binding.Command = ApplicationCommands.NotACommand;
                     }
                 }
             }
             _bindingsSuppressed = true;
        }

        private void ReactivateKeyBindings()
        {
            // Bindings added after the suppression are not in the dictionary and keep whatever
            // command they have.
            foreach (var pair in _CommandBindings)
                pair.Key.Command = pair.Value;
            _bindingsSuppressed = false;
        }

        /// <summary>
        /// Call this method when the FrameworkElement's input bindings change and this behavior is attached to.  This method
        /// is for clients who know when the input bindings they are attached to undergo change, for example when
        /// a new input binding is added or when atleast one of the existing input bindings has change
        /// </summary>
        public void UpdateKeyBindingState()
        {
            // With no bindings nothing happens, and the suppressed flag stays as it was.
            if (AssociatedObject.InputBindings.Count == 0)
            {
                return;
            }

            // Suppression starts when either reason holds and ends only when neither does. For
            // example, with DisableKeyBindings true, focus moving from a TextBox to a Button
            // leaves the bindings suppressed.
            bool focusedElementHasInputPriority = FocusedElementHasInputPriority(_focusedElement);
            if (!_bindingsSuppressed)
            {
                if (focusedElementHasInputPriority || DisableKeyBindings)
                {
                    SuppressKeyBindings(focusedElementHasInputPriority);
                }
            }
            else
            {
                if (!focusedElementHasInputPriority && !DisableKeyBindings)
                {
                    ReactivateKeyBindings();
                }
            }
        }

        [UsedImplicitly]
        public void KeyboardFocusChangedHandler(object sender, KeyboardFocusChangedEventArgs e)
        {
            // PreviewGotKeyboardFocus tunnels before focus actually moves, so NewFocus (the
            // element gaining focus) is recorded first and the check uses it rather than the
            // element losing focus.
            _focusedElement = e.NewFocus;
            UpdateKeyBindingState();
        }

        private bool FocusedElementHasInputPriority(IInputElement focusedElement)
        {
            // Uses is checks, so these four control types and their subclasses have input
            // priority; anything else, including null, does not.
            return focusedElement is TextBox || focusedElement is RichTextBox || focusedElement is MenuItem || focusedElement is ComboBoxItem;
        }

        public bool DisableKeyBindings
        {
            get => (bool)GetValue(DisableKeyBindingsProperty);
            set => SetValue(DisableKeyBindingsProperty, value);
        }

        private static void OnDisableKeyBindingsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var authoringBehavior = sender as GlobalInputBindingBehavior;
            // Changes made before the element has loaded are ignored; the Loaded handler calls
            // UpdateKeyBindingState and picks up the current value then.
            if (authoringBehavior == null || authoringBehavior.AssociatedObject == null || !authoringBehavior.AssociatedObject.IsLoaded)
                return;

            authoringBehavior.UpdateKeyBindingState();
        }
    }
}
