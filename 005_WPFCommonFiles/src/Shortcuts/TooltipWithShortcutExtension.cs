/*
 * XAML markup extension that builds a tooltip string from an unformatted text and the current key
 * shortcuts for one to three commands, using ToolTipHelper. It rewrites the target property
 * whenever the shortcut provider raises ShortcutsChanged. ProvideValue records the target object
 * and property and registers the extension in a weak table keyed by that target. Because the
 * provider subscription is weak, the table is what keeps the extension alive. The change handler
 * writes to the recorded target, so it relies on ProvideValue having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using WPFCommonFiles.Helpers;
using WPFSharedFiles.Shortcuts;

namespace WPFCommonFiles.Shortcuts
{
	[MarkupExtensionReturnType(typeof(string))]
	public class TooltipWithShortcutExtension : MarkupExtension
	{
		private readonly IShortcutProvider _shortcutProvider;
		/// <summary>
		/// The IDs keep the order given in XAML, and the shortcuts are passed to ToolTipHelper in
		/// that order.
		/// </summary>
		private readonly ShortcutCommandID[] _shortcutIDs;
		private readonly string _unformattedTooltip;
		private DependencyObject _targetObject;
		private DependencyProperty _targetProperty;

		// Lets each target keep its extensions alive for as long as the target itself lives.
		private static readonly ConditionalWeakTable<DependencyObject, List<TooltipWithShortcutExtension>> _extensionsByTarget =
			new ConditionalWeakTable<DependencyObject, List<TooltipWithShortcutExtension>>();

		/// <summary>
		/// The XAML-facing constructors take the shared provider from ShortcutProviderAccess and
		/// pass one, two or three IDs to the main constructor.
		/// </summary>
		public TooltipWithShortcutExtension(string unformattedTooltip, ShortcutCommandID shortcutID) : this(ShortcutProviderAccess.ShortcutProvider, unformattedTooltip, new[] { shortcutID })
		{
		}

		public TooltipWithShortcutExtension(string unformattedTooltip, ShortcutCommandID firstShortcutID, ShortcutCommandID secondShortcutID) : this(ShortcutProviderAccess.ShortcutProvider, unformattedTooltip, new[] { firstShortcutID, secondShortcutID })
		{
		}

		public TooltipWithShortcutExtension(string unformattedTooltip, ShortcutCommandID firstShortcutID, ShortcutCommandID secondShortcutID, ShortcutCommandID thirdShortcutID) : this(ShortcutProviderAccess.ShortcutProvider, unformattedTooltip, new[] { firstShortcutID, secondShortcutID, thirdShortcutID })
		{
		}

		/// <summary>
		/// Subscribes weakly to ShortcutsChanged, so the provider does not keep this extension and
		/// its target alive after the target is gone.
		/// </summary>
		public TooltipWithShortcutExtension(IShortcutProvider shortcutProvider, string unformattedTooltip, params ShortcutCommandID[] shortcutIDs)
		{
			_shortcutProvider = shortcutProvider ?? throw new ArgumentNullException(nameof(shortcutProvider));
			_shortcutIDs = shortcutIDs;
			_unformattedTooltip = unformattedTooltip;
			// A weak subscription means the provider's event holds no strong reference to this
			// extension.
			WeakEventManager<IShortcutProvider, EventArgs>.AddHandler(_shortcutProvider, nameof(IShortcutProvider.ShortcutsChanged), ShortcutProvider_ShortcutsChanged);
		}

		private void ShortcutProvider_ShortcutsChanged(object sender, EventArgs e)
		{
			// The tooltip is rebuilt from the provider's current shortcuts and written straight to
			// the dependency property, replacing the string returned earlier.
			var tooltip = GetTooltip();
			_targetObject.SetValue(_targetProperty, tooltip);
		}

		private string GetTooltip()
		{
			// Each ID is looked up through the provider every time, so the tooltip always reflects
			// the latest bindings.
			var shortcuts = _shortcutIDs.Select(id => _shortcutProvider.GetShortcutViewModelByID(id)).ToArray();
			return ToolTipHelper.PutShortcutsInToolTip(_unformattedTooltip, shortcuts);
		}

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			var provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
			_targetObject = (DependencyObject)provideValueTarget.TargetObject;
			_targetProperty = (DependencyProperty)provideValueTarget.TargetProperty;
			// GetOrCreateValue gives one list per target. A target with several of these
			// extensions keeps all of them, and the list is released together with the target.
			_extensionsByTarget.GetOrCreateValue(_targetObject).Add(this);
			return GetTooltip();
		}
	}
}
