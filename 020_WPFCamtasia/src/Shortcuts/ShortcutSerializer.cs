using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using WPFCommonFiles.Interfaces;
using JetBrains.Annotations;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Shortcuts
{
	public class ShortcutSerializer : ISerializer<ShortcutsRoot>
	{
		private readonly IErrorLogger _errorLogger;

		public ShortcutSerializer([NotNull] IErrorLogger errorLogger)
		{
			_errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
		}

		public string Serialize(ShortcutsRoot dataObject)
		{
			try
			{
				return JsonConvert.SerializeObject(dataObject, Formatting.Indented);
			}
			catch (JsonException jsonException)
			{
				throw new ShortcutSerializationException(jsonException.Message, jsonException);
			}
		}

		public event EventHandler<EventArgs> DeserializePartiallyRead;

		private List<WPFCommonFiles.Shortcuts.ShortcutDataEntry> _errorEntries = new List<WPFCommonFiles.Shortcuts.ShortcutDataEntry>();
		private ShortcutsRoot _shortcutsRootParsed;
		private IEnumerable<WPFCommonFiles.Shortcuts.ShortcutDataEntry> _shortcutsParsed;

		private bool HasError { get; set; }

		public ShortcutsRoot Deserialize(string jsonData)
		{
			// These fields hold state for a single call, so they are cleared on entry.
			HasError = false;
			_errorEntries.Clear();
			_shortcutsRootParsed = null;
			_shortcutsParsed = null;

			// MissingMemberHandling.Error makes an unknown property an error, so an entry carrying
			// one is dropped.
			var deserializationSettings = new JsonSerializerSettings
			{
				Error = HandleDeserializationError,
				MissingMemberHandling = MissingMemberHandling.Error
			};

			var shortcutsRoot = JsonConvert.DeserializeObject<ShortcutsRoot>(jsonData, deserializationSettings);

			// If the error handler marks a failure inside the root as handled, the call can return
			// null. The root and list captured in the handler are then used so the entries that
			// were read are kept.
			if (shortcutsRoot == null && _shortcutsRootParsed != null)
			{
				shortcutsRoot = _shortcutsRootParsed;
				shortcutsRoot.Shortcuts = _shortcutsParsed;
			}

			if (shortcutsRoot == null)
			{
				throw new ShortcutSerializationException();
			}

			if (HasError)
			{
				_errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Unable to read some entries of shortcuts from shortcuts file"));

				DeserializePartiallyRead?.Invoke(this, EventArgs.Empty);
			}

			RemoveErrorEntries(shortcutsRoot);

			return shortcutsRoot;
		}

		private void RemoveErrorEntries([NotNull] ShortcutsRoot shortcutsRoot)
		{
			if (shortcutsRoot == null)
			{
				return;
			}

			if (shortcutsRoot.Shortcuts != null)
			{
				var shortcutsParsedList = shortcutsRoot.Shortcuts.ToList();
				// Except also collapses duplicate entries into one.
				shortcutsRoot.Shortcuts = shortcutsParsedList.Except(_errorEntries).ToList();
			}
		}

		private void HandleDeserializationError(object sender, ErrorEventArgs e)
		{
			HasError = true;

			if (e.CurrentObject is WPFCommonFiles.Shortcuts.ShortcutDataEntry shortcutDataEntry)
			{
				_errorEntries.Add(shortcutDataEntry);
			}

			if (e.CurrentObject is IEnumerable<WPFCommonFiles.Shortcuts.ShortcutDataEntry> shortcutsParsedList)
			{
				_shortcutsParsed = shortcutsParsedList;
			}

			if (e.CurrentObject is ShortcutsRoot shortcutsRootParsed)
			{
				_shortcutsRootParsed = shortcutsRootParsed;
			}

			_errorLogger.LogError(e.ErrorContext.Error.Message);
			// Marking the error handled makes Json.NET skip the failing member and keep reading
			// instead of throwing.
			e.ErrorContext.Handled = true;
		}
	}
}
