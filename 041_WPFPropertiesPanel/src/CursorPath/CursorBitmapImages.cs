/*
 * Keeps an in-memory cache of cursor bitmaps, keyed first by cursor pack name and then by cursor
 * name. Loading starts when FinishedExtractingCursorPacksEvent is published. The handler creates
 * an empty inner dictionary for four fixed pack keys and for each pack name the cursor image gate
 * reports. It then starts three background tasks that fetch bitmaps, freeze them, and copy them
 * into the cache on the dispatcher. Lookups, additions and removals index the inner dictionaries
 * directly, so they throw for any pack key the handler has not created yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using Prism.Events;
using WPFCommonFiles.Events;
using WPFSharedFiles.Services;

namespace WPFPropertiesPanel.CursorPath;

public class CursorBitmapImages : ICursorBitmapImages
{
    private readonly IEditorInterop _editorGate;
    private readonly IDispatcherService _dispatcherService;
    private readonly IEventAggregator _eventAggregator;

    /// <summary>
    /// Each task field is reassigned every time the event fires; nothing in this class awaits them.
    /// </summary>
    private Task _loadWindowsCursorsImages;
    private Task _loadMacCursorsImages;
    private Task _loadAllOtherCursorPackImages;

    /// <summary>
    /// The inner dictionaries are created before any load task starts, so the dispatcher callbacks
    /// can index them without a missing-key check.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, BitmapSource>> _allCursorBitmapCache = new();

    public CursorBitmapImages(IEditorInterop editorGate, IDispatcherService dispatcherService,
        IEventAggregator eventAggregator)
    {
        _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
        _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

        // Nothing is loaded before the first publish of this event, and every later publish runs
        // the whole loading sequence again.
        _eventAggregator.GetEvent<FinishedExtractingCursorPacksEvent>().Subscribe(OnFinishedExtractingCursorPacks);
    }

    void OnFinishedExtractingCursorPacks()
    {
        StartCursorImageLoadingTasks();
    }

    private void StartCursorImageLoadingTasks()
    {
        // These guards make a repeated event harmless: an existing pack dictionary and the cursors
        // already in it are kept.
        if (!_allCursorBitmapCache.ContainsKey("Windows"))
        {
            _allCursorBitmapCache.Add("Windows", new Dictionary<string, BitmapSource>());
        }

        if (!_allCursorBitmapCache.ContainsKey("Mac"))
        {
            _allCursorBitmapCache.Add("Mac", new Dictionary<string, BitmapSource>());
        }

        if (!_allCursorBitmapCache.ContainsKey("2b7b6af1-7a1f-11e2-83d0-0017f200be7f"))
        {
            _allCursorBitmapCache.Add("2b7b6af1-7a1f-11e2-83d0-0017f200be7f", new Dictionary<string, BitmapSource>());
        }

        if (!_allCursorBitmapCache.ContainsKey("Custom"))
        {
            _allCursorBitmapCache.Add("Custom", new Dictionary<string, BitmapSource>());
        }

        // A reported pack name that matches a fixed key, or that repeats, is skipped by the
        // ContainsKey check instead of making Add throw.
        var cursorPackNames = _editorGate.GetCursorImageGate().GetCursorPackNames();
        foreach (var cursorPackName in cursorPackNames)
        {
            if (!_allCursorBitmapCache.ContainsKey(cursorPackName))
            {
                _allCursorBitmapCache.Add(cursorPackName, new Dictionary<string, BitmapSource>());
            }
        }

        // Freezing on the worker thread lets the dispatcher thread use the bitmaps, because WPF
        // allows a frozen Freezable to be read from any thread. Null values skip the freeze but
        // are still stored as null entries.
        _loadWindowsCursorsImages = Task.Run(() =>
        {
            var winCursorBitmapCache = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary("Windows");

            foreach (var kvp in winCursorBitmapCache)
            {
                kvp.Value?.Freeze();
            }

            // The cache is filled only on the dispatcher thread; a cursor name already present is
            // overwritten, for example when the event fires a second time.
            _dispatcherService.BeginInvoke(() =>
            {
                foreach (var kvp in winCursorBitmapCache)
                {
                    _allCursorBitmapCache["Windows"][kvp.Key] = kvp.Value;
                }
            });
        });

        _loadMacCursorsImages = Task.Run(() =>
        {
            var macCursorBitmapCache = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary("Mac");

            foreach (var kvp in macCursorBitmapCache)
            {
                kvp.Value?.Freeze();
            }

            _dispatcherService.BeginInvoke(() =>
            {
                foreach (var kvp in macCursorBitmapCache)
                {
                    _allCursorBitmapCache["Mac"][kvp.Key] = kvp.Value;
                }
            });
        });

        // This task asks the gate for the pack list again instead of reusing cursorPackNames, and
        // it posts one dispatcher callback per pack. Each callback captures its own foreach
        // variable, so it writes only to its own pack.
        _loadAllOtherCursorPackImages = Task.Run(() =>
        {
            foreach (var cursorPackName in _editorGate.GetCursorImageGate().GetCursorPackNames())
            {
                var customCursorBitmapCache = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary(cursorPackName);

                foreach (var kvp in customCursorBitmapCache)
                {
                    kvp.Value?.Freeze();
                }

                _dispatcherService.BeginInvoke(() =>
                {
                    foreach (var kvp in customCursorBitmapCache)
                    {
                        _allCursorBitmapCache[cursorPackName][kvp.Key] = kvp.Value;
                    }
                });
            }
        });
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for an unknown pack name; it does not return null.
    /// </summary>
    private Dictionary<string, BitmapSource> DictionaryForImagePackType(string cursorImagePackName)
    {
        return _allCursorBitmapCache[cursorImagePackName];
    }

    public void RemoveCursor(string cursorImagePackName, string cursorName)
    {
        // Removing a cursor name that is not in the pack has no effect.
        DictionaryForImagePackType(cursorImagePackName).Remove(cursorName);
    }

    public void AddCursor(string cursorImagePackName, string cursorName, BitmapSource bitmap)
    {
        // Dictionary.Add throws ArgumentException if the cursor name already exists in that pack.
        DictionaryForImagePackType(cursorImagePackName).Add(cursorName, bitmap);
    }

    public BitmapSource GetCursorBitmap(string cursorImagePackName, string cursorName)
    {
        BitmapSource toReturn = null;
        // When the cursor name is missing, TryGetValue leaves toReturn as null, and null is what
        // the caller receives.
        DictionaryForImagePackType(cursorImagePackName)?.TryGetValue(cursorName, out toReturn);
        return toReturn;
    }

    public IList<(string, BitmapSource)> GetAllImages(string cursorImagePackName)
    {
        // Returns a new list, so later changes to the cache do not show up in it. The order
        // follows the dictionary's enumeration order.
        return DictionaryForImagePackType(cursorImagePackName)
            .Select(item => (item.Key, item.Value)).ToList();
    }

    public void RefreshCustomAndRecordedCursors()
    {
        // Each of the two packs is cleared and then refilled synchronously on the calling thread,
        // so a cursor that the gate no longer returns does not remain in the cache.
        _allCursorBitmapCache["2b7b6af1-7a1f-11e2-83d0-0017f200be7f"].Clear();

        var recCursorDict = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary("2b7b6af1-7a1f-11e2-83d0-0017f200be7f");

        foreach (var kvp in recCursorDict)
        {
            _allCursorBitmapCache["2b7b6af1-7a1f-11e2-83d0-0017f200be7f"].Add(kvp.Key, kvp.Value);
        }

        _allCursorBitmapCache["Custom"].Clear();

        var customCursorDict = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary("Custom");

        foreach (var kvp in customCursorDict)
        {
            _allCursorBitmapCache["Custom"].Add(kvp.Key, kvp.Value);
        }
    }
}
