/*
 * Loads eight hotkeys from the native config through the editor interop and exposes them as
 * bindable properties. UpdateHotkeys reads each config string, turns it into a Hotkey and assigns
 * it through the property setters. Only after all eight are set does it raise HotkeysChanged,
 * once, so a listener sees a complete set. The constructor runs that same load, so the properties
 * are filled as soon as the object exists. Call UpdateHotkeys again whenever the stored config
 * changes, because nothing in this class watches the config.
 */
using System;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.Registry;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Reads and writes values from/to the native config and broadcasts changes to the other
    /// views.
    /// </summary>
    public class HotkeyManager : ViewModelBase, IHotkeyProvider
    {
        /// <summary>
        /// Source of the config strings; set once in the constructor and read on every
        /// UpdateHotkeys call.
        /// </summary>
        private readonly IEditorInterop _EditorInterop;

        public HotkeyManager(IEditorInterop editorInterop)
        {
            _EditorInterop = editorInterop;
            // No handler can be attached yet, so this first load raises no HotkeysChanged event;
            // it only fills the properties.
            UpdateHotkeys();
        }

        public void UpdateHotkeys()
        {
            // When the parser returns null for a string, the new Hotkey keeps its default Key and
            // ModifierKeys, which are Key.None and ModifierKeys.None.
            HotkeyAddAnimation = new Hotkey(_EditorInterop.GetNativeConfigStringValue(NativeConfigType.HotkeyAddAnimation));
            HotkeyAddTransition = new Hotkey(_EditorInterop.GetNativeConfigStringValue(NativeConfigType.HotkeyAddTransition));
            HotkeyAddCallout = new Hotkey(_EditorInterop.GetNativeConfigStringValue(NativeConfigType.HotkeyAddCallout));
            HotkeyAddQuiz = new Hotkey(_EditorInterop.GetNativeConfigStringValue(NativeConfigType.HotkeyAddQuiz));
            HotkeyAddCaption = new Hotkey(_EditorInterop.GetNativeConfigStringValue(NativeConfigType.HotkeyAddCaption));
            HotkeyAddMarker = new Hotkey(_EditorInterop.GetNativeConfigStringValue(NativeConfigType.HotkeyAddMarker));
            HotkeySplit = new Hotkey(_EditorInterop.GetNativeConfigStringValue(NativeConfigType.HotkeySplit));
            HotkeyExtendFrame = new Hotkey(_EditorInterop.GetNativeConfigStringValue(NativeConfigType.HotkeyExtendFrame));
            // Raised after every assignment so one notification covers all eight hotkeys; the null
            // check skips it when nothing is subscribed.
            HotkeysChanged?.Invoke(this, EventArgs.Empty);
        }
        
        private Hotkey _HotkeyAddAnimation;
        /// <summary>
        /// Hotkey to add an animation annotation.
        /// </summary>
        public Hotkey HotkeyAddAnimation
        {
            get
            {
                return _HotkeyAddAnimation;
            }
            set
            {
                SetProperty(ref _HotkeyAddAnimation, value);
            }
        }

        private Hotkey _HotkeyAddTransition;
        /// <summary>
        /// Hotkey to add a transition annotation.
        /// </summary>
        public Hotkey HotkeyAddTransition
        {
            get
            {
                return _HotkeyAddTransition;
            }
            set
            {
                SetProperty(ref _HotkeyAddTransition, value);
            }
        }

        private Hotkey _HotkeyAddCallout;
        /// <summary>
        /// Hotkey to add a callout.
        /// </summary>
        public Hotkey HotkeyAddCallout
        {
            get
            {
                return _HotkeyAddCallout;
            }
            set
            {
                SetProperty(ref _HotkeyAddCallout, value);
            }
        }

        private Hotkey _HotkeyAddQuiz;
        /// <summary>
        /// Hotkey to add a quiz.
        /// </summary>
        public Hotkey HotkeyAddQuiz
        {
            get
            {
                return _HotkeyAddQuiz;
            }
            set
            {
                SetProperty(ref _HotkeyAddQuiz, value);
            }
        }

        private Hotkey _HotkeyAddCaption;
        /// <summary>
        /// Hotkey to add a caption.
        /// </summary>
        public Hotkey HotkeyAddCaption
        {
            get
            {
                return _HotkeyAddCaption;
            }
            set
            {
                SetProperty(ref _HotkeyAddCaption, value);
            }
        }

        private Hotkey _HotkeyAddMarker;
        /// <summary>
        /// Hotkey to add a marker.
        /// </summary>
        public Hotkey HotkeyAddMarker
        {
            get
            {
                return _HotkeyAddMarker;
            }
            set
            {
                SetProperty(ref _HotkeyAddMarker, value);
            }
        }

        private Hotkey _HotkeySplit;
        /// <summary>
        /// Hotkey read from the HotkeySplit config entry; like the others, it is replaced with a
        /// new object on each UpdateHotkeys call rather than changed in place.
        /// </summary>
        public Hotkey HotkeySplit
        {
            get
            {
                return _HotkeySplit;
            }
            set
            {
                SetProperty(ref _HotkeySplit, value);
            }
        }

        /// <summary>
        /// Raised once per UpdateHotkeys call, after all eight properties hold their new values.
        /// </summary>
        public event EventHandler HotkeysChanged;

        private Hotkey _HotkeyExtendFrame;
        /// <summary>
        /// Hotkey read from the HotkeyExtendFrame config entry, which UpdateHotkeys loads last.
        /// </summary>
        public Hotkey HotkeyExtendFrame
        {
            get
            {
                return _HotkeyExtendFrame;
            }
            set
            {
                SetProperty(ref _HotkeyExtendFrame, value);
            }
        }
    }
}
