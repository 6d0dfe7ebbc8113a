/*
 * Wraps a transition attribute for binding, reading its descriptive values straight through.
 * Setting Value writes to the attribute, asks the properties panel to apply the change, then
 * raises PropertyChanged. The history freezer is only stored here and exposed through
 * IHistoryFreezerProvider.
 */
using InteropDependencies.Effects;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Transitions;
using System;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
	public class TransitionAttributeViewModel : ViewModelBase, IHistoryFreezerProvider
	{
		private readonly TransitionAttribute _transitionAttribute;
		private readonly IPropertiesPanel _propertiesPanel;

		public IHistoryFreezer HistoryFreezer { get; }

		public TransitionAttributeViewModel(TransitionAttribute transitionAttribute, IPropertiesPanel propertiesPanel, IHistoryFreezer historyFreezer)
		{
			_transitionAttribute = transitionAttribute ?? throw new ArgumentNullException(nameof(transitionAttribute));
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
		}

		public string Name => _transitionAttribute.Name;
		public ParameterUserInterfaceType UserInterfaceType => _transitionAttribute.UserInterfaceType;
		public object DefaultValue => _transitionAttribute.DefaultValue;
		public object MinValue => _transitionAttribute.MinValue;
		public object MaxValue => _transitionAttribute.MaxValue;

		public object Value
		{
			get => _transitionAttribute.Value;
			set
			{
				// Both sides are object, so == compares references. Two separately boxed equal
				// numbers count as different here, and the value is written and reported again.
				if (_transitionAttribute.Value == value)
					return;

				_transitionAttribute.Value = value;
				// The panel receives the attribute after its Value has been updated, so it sees
				// the new value.
				_propertiesPanel.ChangeTransitionAttributeValue(_transitionAttribute);
				OnPropertyChanged(nameof(Value));
			}
		}
	}
}
