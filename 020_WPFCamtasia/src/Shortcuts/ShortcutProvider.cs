using WPFCamtasia.MessageHook;
using System;
using System.Collections.Generic;
using WPFSharedFiles.Shortcuts;
using WPFCommonFiles.Shortcuts;
using WPFCommonFiles;

namespace WPFCamtasia.Shortcuts
{
    /// <summary>
    /// Class to provide the right IShortcut instances for the application, and to notify when shortcuts change.
    /// </summary>
    public class ShortcutProvider : IShortcutProvider
    {
        private readonly IShortcutRepository _shortcutRepository;

        /// <summary>
        /// Returns a <see cref="IShortcut"/> using the ID given.
        /// </summary>
        /// <param name="id">The ID to look up the shortcut.</param>
        /// <returns>The shortcut if found, null otherwise.</returns>
        public IShortcut GetShortcutViewModelByID(ShortcutCommandID id)
        {
            // Returns null for None and for any ID not yet loaded, so callers must check the
            // result.
            if (!Shortcuts.ContainsKey(id))
            {
                return null;
            }

            return Shortcuts[id];
        }

        /// <summary>
        /// Occurs when a shortcut's KeyCombination changes.
        /// </summary>
        public event EventHandler ShortcutsChanged;

        /// <summary>
        /// Dictionary mapping the ShortcutCommandID's to shortcuts.
        /// </summary>
        public Dictionary<ShortcutCommandID, IShortcut> Shortcuts { get; } = new Dictionary<ShortcutCommandID, IShortcut>();

        /// <summary>
        /// Initializes a new instance of the ShortcutProvider class.
        /// </summary>
        /// <param name="shortcutRepository">
        /// A shortcut repository which contains dictionary mapping shortcut IDs to shortcut instances.
        /// </param>
        /// <param name="eventManager">An event manager instance to listen to global event</param>
        /// <exception cref="ArgumentNullException">If shortcutRepo is null.</exception>
        public ShortcutProvider(IShortcutRepository shortcutRepository, IEventManager eventManager)
        {
            _shortcutRepository = shortcutRepository ?? throw new ArgumentNullException(nameof(shortcutRepository));

            if (eventManager == null)
            {
                throw new ArgumentNullException(nameof(eventManager));
            }

            // Subscriptions are made in the constructor and never removed, so this instance stays
            // referenced by both sources.
            eventManager.InputLanguageChanged += OnInputLanguageChanged;
            _shortcutRepository.ShortcutChanged += ShortcutRepository_ShortcutChanged;
        }

        /// <summary>
        /// Initializes the dictionary using the shortcut repository and
        /// then notifies that shortcuts have been changed.
        /// </summary>
        public void Initialize()
        {
            InitializeDictionaryFromRepository();
            ShortcutsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void InitializeDictionaryFromRepository()
        {
            // Clearing first means Initialize can run again without leaving stale entries.
            Shortcuts.Clear();

            foreach (ShortcutCommandID id in Enum.GetValues(typeof(ShortcutCommandID)))
            {
                if (id == ShortcutCommandID.None)
                    continue;

                // Overwrites rather than adds, so the table always holds exactly one shortcut for
                // each command except None.
                Shortcuts[id] = ShortcutFactory.CreateShortcut(id, _shortcutRepository);
            }
        }

        private void OnInputLanguageChanged(object sender, InputLanguageChangedEventArgs e)
        {
            // Marks the language change handled here, then tells listeners to refresh, since the
            // displayed key names can depend on the keyboard layout.
            e.Handled = true;
            ShortcutsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ShortcutRepository_ShortcutChanged(object sender, ShortcutChangedEventArgs e)
        {
            IShortcut shortcut = GetShortcutViewModelByID(e.ID);
            if (shortcut != null)
            {
                // Replaces the combination with a new instance built from the event's key and
                // modifiers.
                shortcut.ShortcutCombination = new ShortcutCombination(e.Key, e.Modifiers);
            }

            // Raised even when the ID has no entry, for example before Initialize has filled the
            // table.
            ShortcutsChanged?.Invoke(this, new EventArgs());
        }
    }
}
