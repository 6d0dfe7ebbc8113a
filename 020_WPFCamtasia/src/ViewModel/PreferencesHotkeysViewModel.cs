/*
 * Backs the hotkey preferences page for eight customizable editor actions, each exposed as a
 * Hotkey property with a matching Revertable flag and a gesture string. The constructor loads the
 * saved gestures while _Constructing suppresses revert tracking. It then uses reflection to
 * collect every public Hotkey property and, from the main window's CamtasiaKeyBinding entries, the
 * commands bound to those hotkeys. Each property setter keeps the outgoing value as a one-step
 * undo and marks the action revertable, which RevertHotkey consumes. IsHotkeyValid rejects a
 * gesture that clashes with another customizable hotkey or a fixed main-window binding and reports
 * it through ShowCollisionError.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using WPFCamtasia.UI;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.Registry;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCamtasia.ViewModel
{
    public class PreferencesHotkeysViewModel : ViewModelBase
    {
        /// <summary>
        /// Order matters here. The hotkeys are assigned first, while _Constructing is true, so the
        /// setters do not record undo state. Reflection then lists the properties, and
        /// DiscoverHotkeyCommands reads both those properties and their now-assigned values.
        /// _EditorInterop is set last and is needed only later, by SetDefaultHotkeys.
        /// </summary>
        public PreferencesHotkeysViewModel(PreferencesHotkeysProperties properties, IEditorInterop editorInterop)
        {
            _Constructing = true;
            CalloutHotkey = new Hotkey(properties.CalloutGesture);
            AnimationHotkey = new Hotkey(properties.AnimationGesture);
            CaptionHotkey = new Hotkey(properties.CaptionGesture);
            TransitionHotkey = new Hotkey(properties.TransitionGesture);
            MarkerHotkey = new Hotkey(properties.MarkerGesture);
            QuizHotkey = new Hotkey(properties.QuizGesture);
            SplitHotkey = new Hotkey(properties.SplitGesture);
            ExtendFrameHotkey = new Hotkey(properties.ExtendFrameGesture);

            _HotKeyProperties = DiscoverHotkeyProperties();
            _ModifiableHotkeyCommands = DiscoverHotkeyCommands();
            _EditorInterop = editorInterop;
            _Constructing = false;
        }

        /// <summary>
        /// Collects every public instance property whose declared type is exactly Hotkey, so a new
        /// hotkey property joins collision checks automatically. Subclass properties are included,
        /// because GetType returns the runtime type.
        /// </summary>
        private List<PropertyInfo> DiscoverHotkeyProperties()
        {
            List<PropertyInfo> hotkeyPropertyList = new List<PropertyInfo>();
            PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo propertyInfo in properties)
            {
                if (propertyInfo.PropertyType == typeof(Hotkey))
                {
                    hotkeyPropertyList.Add(propertyInfo);
                }
            }
            return hotkeyPropertyList;
        }

        /// <summary>
        /// Finds which main-window commands are currently reachable through the customizable
        /// hotkeys. Each CamtasiaKeyBinding whose key and modifiers equal one of the current
        /// hotkeys contributes its command. The set is captured once, at construction, from the
        /// startup values; later edits in this view model do not refresh it.
        /// </summary>
        private HashSet<ICommand> DiscoverHotkeyCommands()
        {
            Collection<Hotkey> customizedHotKeys = new Collection<Hotkey>();

            foreach (PropertyInfo hotKeyProperty in _HotKeyProperties)
            {
                if (hotKeyProperty.PropertyType == typeof(Hotkey))
                {
                    Hotkey hotkey = (Hotkey)hotKeyProperty.GetValue(this);
                    customizedHotKeys.Add(hotkey);
                }
            }

            // Requires the application's main window to exist with its input bindings already
            // registered when this view model is constructed.
            var inputBindings = System.Windows.Application.Current.MainWindow.InputBindings;
            HashSet<ICommand> nonMAChangeableInputBindingSet = new HashSet<ICommand>();

            foreach (InputBinding inputBinding in inputBindings)
            {
                CamtasiaKeyBinding camtasiaKeyBinding = inputBinding as CamtasiaKeyBinding;
                if (camtasiaKeyBinding != null)
                {
                    foreach (Hotkey hotKey in customizedHotKeys)
                    {
                        // A binding can match more than one hotkey if two share a gesture; the
                        // HashSet keeps each command once.
                        if (camtasiaKeyBinding.Modifiers == hotKey.Modifiers && camtasiaKeyBinding.Key == hotKey.Key)
                        {
                            nonMAChangeableInputBindingSet.Add(inputBinding.Command);
                        }
                    }
                }
            }
            return nonMAChangeableInputBindingSet;
        }

        /// <summary>
        /// Builds the text shown for a gesture. The flags enum's comma-separated name is turned
        /// into plus-separated text, e.g. Control|Shift with Key.S gives "Control, Shift" then
        /// "Control+Shift+S". With no modifiers, the result is just the key name, such as "F5".
        /// </summary>
        private string GetGestureString(ModifierKeys modifierKeys, Key key)
        {
            string keyGesture = key.ToString();
            if (modifierKeys != ModifierKeys.None)
            {
                keyGesture = modifierKeys.ToString().Replace(NeverTranslateNS.NeverTranslateClass.NeverTranslate(", "), NeverTranslateNS.NeverTranslateClass.NeverTranslate("+")) + NeverTranslateNS.NeverTranslateClass.NeverTranslate("+") + keyGesture;
            }
            return keyGesture;
        }

        /// <summary>
        /// Republishes all eight Revertable flags from list membership, so the UI reflects the list
        /// after every add or remove.
        /// </summary>
        private void RefreshRevertableState()
        {
            CalloutHotkeyRevertable = _RevertableHotkeysList.Contains(NativeConfigType.KEY_CALLOUT);
            AnimationHotkeyRevertable = _RevertableHotkeysList.Contains(NativeConfigType.KEY_ANIMATION);
            CaptionHotkeyRevertable = _RevertableHotkeysList.Contains(NativeConfigType.KEY_CAPTION);
            TransitionHotkeyRevertable = _RevertableHotkeysList.Contains(NativeConfigType.KEY_TRANSITION);
            MarkerHotkeyRevertable = _RevertableHotkeysList.Contains(NativeConfigType.KEY_MARKER);
            QuizHotkeyRevertable = _RevertableHotkeysList.Contains(NativeConfigType.KEY_QUIZ);
            SplitHotkeyRevertable = _RevertableHotkeysList.Contains(NativeConfigType.KEY_SPLIT);
            ExtendFrameHotkeyRevertable = _RevertableHotkeysList.Contains(NativeConfigType.KEY_EXTEND_FRAME);
        }

        /// <summary>
        /// Called by a setter before the new value is stored, so the Prev field captures the value
        /// being replaced. Only one step is kept: A→B→C leaves Prev as B, and a revert returns to
        /// B, not A. Does nothing during construction.
        /// </summary>
        private void UpdateRevertState(NativeConfigType type)
        {
            if (_Constructing)
            {
                return;
            }
            switch (type)
            {
                case NativeConfigType.KEY_CALLOUT:
                    _PrevCalloutHotkey = _CalloutHotkey;
                    break;
                case NativeConfigType.KEY_ANIMATION:
                    _PrevAnimationHotkey = _AnimationHotkey;
                    break;
                case NativeConfigType.KEY_CAPTION:
                    _PrevCaptionHotkey = _CaptionHotkey;
                    break;
                case NativeConfigType.KEY_TRANSITION:
                    _PrevTransitionHotkey = _TransitionHotkey;
                    break;
                case NativeConfigType.KEY_MARKER:
                    _PrevMarkerHotkey = _MarkerHotkey;
                    break;
                case NativeConfigType.KEY_QUIZ:
                    _PrevQuizHotkey = _QuizHotkey;
                    break;
                case NativeConfigType.KEY_SPLIT:
                    _PrevSplitHotkey = _SplitHotkey;
                    break;
                case NativeConfigType.KEY_EXTEND_FRAME:
                    _PrevExtendFrameHotkey = _ExtendFrameHotkey;
                    break;
            }
            // Each type is listed at most once however many times it changes.
            if (!_RevertableHotkeysList.Contains(type))
            {
                _RevertableHotkeysList.Add(type);
            }
            RefreshRevertableState();
        }

        /// <summary>
        /// Restores the value saved by the last change and clears the type's revertable state;
        /// types with no recorded change are ignored, which guarantees the Prev field was set. The
        /// assignment goes back through the setter, so Prev is overwritten with the value being
        /// undone (C in the A→B→C example) before the type is removed. A second revert is therefore
        /// not offered.
        /// </summary>
        public void RevertHotkey(NativeConfigType type)
        {
            if (!_RevertableHotkeysList.Contains(type))
            {
                return;
            }

            switch (type)
            {
                case NativeConfigType.KEY_CALLOUT:
                    CalloutHotkey = _PrevCalloutHotkey;
                    break;
                case NativeConfigType.KEY_ANIMATION:
                    AnimationHotkey = _PrevAnimationHotkey;
                    break;
                case NativeConfigType.KEY_CAPTION:
                    CaptionHotkey = _PrevCaptionHotkey;
                    break;
                case NativeConfigType.KEY_TRANSITION:
                    TransitionHotkey = _PrevTransitionHotkey;
                    break;
                case NativeConfigType.KEY_MARKER:
                    MarkerHotkey = _PrevMarkerHotkey;
                    break;
                case NativeConfigType.KEY_QUIZ:
                    QuizHotkey = _PrevQuizHotkey;
                    break;
                case NativeConfigType.KEY_SPLIT:
                    SplitHotkey = _PrevSplitHotkey;
                    break;
                case NativeConfigType.KEY_EXTEND_FRAME:
                    ExtendFrameHotkey = _PrevExtendFrameHotkey;
                    break;
            }
            _RevertableHotkeysList.Remove(type);
            RefreshRevertableState();
        }

        /// <summary>
        /// Validates a candidate gesture for the property named propertyName, which must equal a
        /// property name such as "CalloutHotkey". Other hotkeys clash when their DisplayString
        /// texts are equal, while re-entering the property's own current gesture is allowed.
        /// Unassigned hotkeys (Key.None) are ignored. The outcome is also stored in
        /// ShowCollisionError for the view.
        /// </summary>
        public bool IsHotkeyValid(Key key, ModifierKeys modifiers, string propertyName)
        {
            Hotkey newHotKey = new Hotkey(key, modifiers);

            foreach (PropertyInfo hotKeyProperty in _HotKeyProperties)
            {
                if (hotKeyProperty.PropertyType == typeof(Hotkey))
                {
                    Hotkey hotkey = (Hotkey)hotKeyProperty.GetValue(this);
                    if (hotkey.Key != Key.None)
                    {
                        if (string.Compare(hotkey.DisplayString, newHotKey.DisplayString) == 0)
                        {
                            // Same gesture on the same property is not a collision, so confirming
                            // an unchanged hotkey succeeds.
                            if (string.Compare(hotKeyProperty.Name, propertyName) != 0)
                            {
                                ShowCollisionError = true;
                                return false;
                            }
                        }
                    }
                }
            }

            // check if the key matches any of the native non-modifiable hotkeys.
            var inputBindings = System.Windows.Application.Current.MainWindow.InputBindings;
            // Bindings whose command belongs to a customizable action are skipped, since that
            // gesture is governed by the property checks above. Only fixed bindings are compared
            // here, by exact key and modifiers.
            foreach (InputBinding inputBinding in inputBindings)
            {
                CamtasiaKeyBinding camtasiaKeyBinding = inputBinding as CamtasiaKeyBinding;
                if (camtasiaKeyBinding != null)
                {
                    if (IsModifiableKeyBinding(camtasiaKeyBinding))
                    {
                        continue;
                    }

                    if (newHotKey.Key == camtasiaKeyBinding.Key &&
                        newHotKey.Modifiers == camtasiaKeyBinding.Modifiers)
                    {
                        ShowCollisionError = true;
                        return false;
                    }
                }
            }
            ShowCollisionError = false;
            return true;
        }

        /// <summary>
        /// Linear scan comparing commands with == on ICommand, which is reference identity, so only
        /// the same command instance counts as customizable.
        /// </summary>
        private bool IsModifiableKeyBinding(CamtasiaKeyBinding keyBinding)
        {
            foreach (ICommand command in _ModifiableHotkeyCommands)
            {
                if (keyBinding.Command == command)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reloads each action's default gesture from native configuration. Each assignment goes
        /// through its setter, so every hotkey that actually changes becomes revertable to its
        /// previous value.
        /// </summary>
        private void SetDefaultHotkeys()
        {
            CalloutHotkey = new Hotkey(_EditorInterop.GetNativeConfigDefaultStringValue(NativeConfigType.KEY_CALLOUT));
            AnimationHotkey = new Hotkey(_EditorInterop.GetNativeConfigDefaultStringValue(NativeConfigType.KEY_ANIMATION));
            CaptionHotkey = new Hotkey(_EditorInterop.GetNativeConfigDefaultStringValue(NativeConfigType.KEY_CAPTION));
            TransitionHotkey = new Hotkey(_EditorInterop.GetNativeConfigDefaultStringValue(NativeConfigType.KEY_TRANSITION));
            MarkerHotkey = new Hotkey(_EditorInterop.GetNativeConfigDefaultStringValue(NativeConfigType.KEY_MARKER));
            QuizHotkey = new Hotkey(_EditorInterop.GetNativeConfigDefaultStringValue(NativeConfigType.KEY_QUIZ));
            SplitHotkey = new Hotkey(_EditorInterop.GetNativeConfigDefaultStringValue(NativeConfigType.KEY_SPLIT));
            ExtendFrameHotkey = new Hotkey(_EditorInterop.GetNativeConfigDefaultStringValue(NativeConfigType.KEY_EXTEND_FRAME));
        }

        /// <summary>
        /// Both commands are created lazily on first access and cached; they can always execute.
        /// </summary>
        public ICommand RestoreDefaultsCommand => _RestoreDefaultsCommand ?? (_RestoreDefaultsCommand = new RelayCommand(SetDefaultHotkeys, () => true));

        public ICommand RevertHotkeyCommand => _RevertHotkeyCommand ?? (_RevertHotkeyCommand = new RelayCommand<NativeConfigType>(RevertHotkey, (NativeConfigType) => true));

        /// <summary>
        /// One-step undo slot for CalloutHotkey, written only by UpdateRevertState and read only by
        /// RevertHotkey.
        /// </summary>
        private Hotkey _PrevCalloutHotkey { get; set; }
        /// <summary>
        /// Setter pattern shared by all eight hotkeys: ignore an assignment equal to the current
        /// value by Hotkey's == operator, record undo state, then store and raise change
        /// notification through SetProperty. Skipping the early return would make re-assigning the
        /// same value mark the hotkey revertable.
        /// </summary>
        public Hotkey CalloutHotkey
        {
            get { return _CalloutHotkey; }
            set
            {
                if (_CalloutHotkey == value)
                {
                    return;
                }

                UpdateRevertState(NativeConfigType.KEY_CALLOUT);
                SetProperty(ref _CalloutHotkey, value);
            }
        }
        /// <summary>
        /// Drives whether the revert action for this hotkey is enabled; set only via
        /// RefreshRevertableState.
        /// </summary>
        public bool CalloutHotkeyRevertable
        {
            get { return _CalloutHotkeyRevertable; }
            set { SetProperty(ref _CalloutHotkeyRevertable, value); }
        }
        /// <summary>
        /// Computed from the current hotkey on every read rather than stored.
        /// </summary>
        public string CalloutGesture { get { return GetGestureString(CalloutHotkey.Modifiers, CalloutHotkey.Key); } }

        private Hotkey _PrevAnimationHotkey { get; set; }
        public Hotkey AnimationHotkey
        {
            get { return _AnimationHotkey; }
            set
            {
                if (_AnimationHotkey == value)
                {
                    return;
                }

                UpdateRevertState(NativeConfigType.KEY_ANIMATION);
                SetProperty(ref _AnimationHotkey, value);
            }
        }
        public bool AnimationHotkeyRevertable
        {
            get { return _AnimationHotkeyRevertable; }
            set { SetProperty(ref _AnimationHotkeyRevertable, value); }
        }
        public string AnimationGesture { get { return GetGestureString(AnimationHotkey.Modifiers, AnimationHotkey.Key); } }

        private Hotkey _PrevCaptionHotkey { get; set; }
        public Hotkey CaptionHotkey
        {
            get { return _CaptionHotkey; }
            set
            {
                if (_CaptionHotkey == value)
                {
                    return;
                }

                UpdateRevertState(NativeConfigType.KEY_CAPTION);
                SetProperty(ref _CaptionHotkey, value);
            }
        }
        public bool CaptionHotkeyRevertable
        {
            get { return _CaptionHotkeyRevertable; }
            set { SetProperty(ref _CaptionHotkeyRevertable, value); }
        }
        public string CaptionGesture { get { return GetGestureString(CaptionHotkey.Modifiers, CaptionHotkey.Key); } }

        private Hotkey _PrevTransitionHotkey { get; set; }
        public Hotkey TransitionHotkey
        {
            get { return _TransitionHotkey; }
            set
            {
                if (_TransitionHotkey == value)
                {
                    return;
                }

                UpdateRevertState(NativeConfigType.KEY_TRANSITION);
                SetProperty(ref _TransitionHotkey, value);
            }
        }
        public bool TransitionHotkeyRevertable
        {
            get { return _TransitionHotkeyRevertable; }
            set { SetProperty(ref _TransitionHotkeyRevertable, value); }
        }
        public string TransitionGesture { get { return GetGestureString(TransitionHotkey.Modifiers, TransitionHotkey.Key); } }

        private Hotkey _PrevMarkerHotkey { get; set; }
        public Hotkey MarkerHotkey
        {
            get { return _MarkerHotkey; }
            set
            {
                if (_MarkerHotkey == value)
                {
                    return;
                }
                // Same order as the other setters: undo state is recorded before the value is
                // replaced.
                UpdateRevertState(NativeConfigType.KEY_MARKER);

                SetProperty(ref _MarkerHotkey, value);
            }
        }
        public bool MarkerHotkeyRevertable
        {
            get { return _MarkerHotkeyRevertable; }
            set { SetProperty(ref _MarkerHotkeyRevertable, value); }
        }
        public string MarkerGesture { get { return GetGestureString(MarkerHotkey.Modifiers, MarkerHotkey.Key); } }

        private Hotkey _PrevQuizHotkey { get; set; }
        public Hotkey QuizHotkey
        {
            get { return _QuizHotkey; }
            set
            {
                if (_QuizHotkey == value)
                {
                    return;
                }

                UpdateRevertState(NativeConfigType.KEY_QUIZ);
                SetProperty(ref _QuizHotkey, value);
            }
        }
        public bool QuizHotkeyRevertable
        {
            get { return _QuizHotkeyRevertable; }
            set { SetProperty(ref _QuizHotkeyRevertable, value); }
        }
        public string QuizGesture { get { return GetGestureString(QuizHotkey.Modifiers, QuizHotkey.Key); } }

        private Hotkey _PrevSplitHotkey { get; set; }
        public Hotkey SplitHotkey
        {
            get { return _SplitHotkey; }
            set
            {
                if (_SplitHotkey == value)
                {
                    return;
                }

                UpdateRevertState(NativeConfigType.KEY_SPLIT);
                SetProperty(ref _SplitHotkey, value);
            }
        }
        public bool SplitHotkeyRevertable
        {
            get { return _SplitHotkeyRevertable; }
            set { SetProperty(ref _SplitHotkeyRevertable, value); }
        }
        public string SplitGesture { get { return GetGestureString(SplitHotkey.Modifiers, SplitHotkey.Key); } }

        private Hotkey _PrevExtendFrameHotkey { get; set; }
        public Hotkey ExtendFrameHotkey
        {
            get { return _ExtendFrameHotkey; }
            set
            {
                if (_ExtendFrameHotkey == value)
                {
                    return;
                }

                UpdateRevertState(NativeConfigType.KEY_EXTEND_FRAME);
                SetProperty(ref _ExtendFrameHotkey, value);
            }
        }
        public bool ExtendFrameHotkeyRevertable
        {
            get { return _ExtendFrameHotkeyRevertable; }
            set { SetProperty(ref _ExtendFrameHotkeyRevertable, value); }
        }
        /// <summary>
        /// True after the last IsHotkeyValid call found a clash; reset to false by a successful
        /// check.
        /// </summary>
        public bool ShowCollisionError
        {
            get { return _ShowCollisionError; }
            set { SetProperty(ref _ShowCollisionError, value); }
        }
        public string ExtendFrameGesture { get { return GetGestureString(ExtendFrameHotkey.Modifiers, ExtendFrameHotkey.Key); } }

        /// <summary>
        /// Types whose hotkey has a stored previous value; membership is the source of truth for
        /// every Revertable flag.
        /// </summary>
        private List<NativeConfigType> _RevertableHotkeysList = new List<NativeConfigType>();

        /// <summary>
        /// Reflection result from construction, reused by IsHotkeyValid to iterate the hotkeys
        /// without naming each one.
        /// </summary>
        readonly List<PropertyInfo> _HotKeyProperties;
        /// <summary>
        /// Commands bound at startup to customizable gestures, used to exclude their bindings from
        /// the fixed-binding collision check.
        /// </summary>
        readonly HashSet<ICommand> _ModifiableHotkeyCommands;
        readonly IEditorInterop _EditorInterop;
        private ICommand _RestoreDefaultsCommand = null;
        private ICommand _RevertHotkeyCommand = null;

        private Hotkey _CalloutHotkey;
        private bool _CalloutHotkeyRevertable;
        private Hotkey _AnimationHotkey;
        private bool _AnimationHotkeyRevertable;
        private Hotkey _CaptionHotkey;
        private bool _CaptionHotkeyRevertable;
        private Hotkey _TransitionHotkey;
        private bool _TransitionHotkeyRevertable;
        private Hotkey _MarkerHotkey;
        private bool _MarkerHotkeyRevertable;
        private Hotkey _QuizHotkey;
        private bool _QuizHotkeyRevertable;
        private Hotkey _SplitHotkey;
        private bool _SplitHotkeyRevertable;
        private Hotkey _ExtendFrameHotkey;
        private bool _ExtendFrameHotkeyRevertable;
        private bool _ShowCollisionError;
        /// <summary>
        /// True only inside the constructor, so the initial assignments are not treated as user
        /// edits.
        /// </summary>
        private bool _Constructing;
    }
}
