/*
 * Saves and restores window positions for each kind of window. SaveWindowPlacement reads the
 * native placement of the window's handle, serializes it and stores the string in the config slot
 * for that type. RestoreWindowPlacement reads that slot, deserializes it and applies it to the
 * handle. The config object is the state the two calls share, so a restore has something to apply
 * only after a save has filled the slot.
 */
using System;
using System.Runtime.InteropServices;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.WindowPlacement
{
    /// <summary>
    /// Keeps each window type's native placement as a serialized string in the window positioning
    /// settings, and puts a window back where that string says.
    /// </summary>
    public class WindowPlacementRestorer : IWindowPlacementRestorer
    {
        private readonly INativeMethodsWrapper _nativeMethodsWrapper;
        private readonly ISerializer<WINDOWPLACEMENT> _serializer;
        private readonly WindowPositioningConfig _config;

        /// <summary>
        /// All three dependencies are required, so a null one throws at construction rather than on
        /// first use.
        /// </summary>
        public WindowPlacementRestorer(INativeMethodsWrapper nativeMethodsWrapper, ISerializer<WINDOWPLACEMENT> serializer, WindowPositioningConfig config)
        {
            _nativeMethodsWrapper = nativeMethodsWrapper ?? throw new ArgumentNullException(nameof(nativeMethodsWrapper));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public bool SaveWindowPlacement(IWindow window, RestorableWindowType type)
        {
            // When the native read fails, nothing is stored and any string saved earlier stays.
            if (!_nativeMethodsWrapper.GetWindowPlacement(window.GetHwnd(), out var placement))
            {
                return false;
            }

            var saved = _serializer.Serialize(placement);
            // A type outside the three named values matches no case, so nothing is stored and the
            // method still returns true.
            switch (type)
            {
                case RestorableWindowType.MainWindow:
                    _config.MainWindowPlacement = saved;
                    break;
                case RestorableWindowType.DetachedCanvas:
                    _config.DetachedCanvasWindowPlacement = saved;
                    break;
                case RestorableWindowType.MediaPreview:
                    _config.MediaPreviewWindowPlacement = saved;
                    break;
            }
            return true;
        }

        public bool RestoreWindowPlacement(IWindow window, RestorableWindowType type)
        {
            // Any type other than MainWindow and DetachedCanvas reads the media preview slot.
            var saved = type switch
            {
                RestorableWindowType.MainWindow => _config.MainWindowPlacement,
                RestorableWindowType.DetachedCanvas => _config.DetachedCanvasWindowPlacement,
                _ => _config.MediaPreviewWindowPlacement
            };
            // Null means nothing was saved for this type, so the window keeps its current
            // position.
            if (saved == null)
            {
                return false;
            }

            var placement = _serializer.Deserialize(saved);
            // The length field is set to the struct's marshalled size before the native call,
            // whatever value the deserialized string held.
            placement.length = Marshal.SizeOf<WINDOWPLACEMENT>();
            return _nativeMethodsWrapper.SetWindowPlacement(window.GetHwnd(), ref placement);
        }
    }
}
