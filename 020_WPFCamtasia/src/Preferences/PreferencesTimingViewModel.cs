/*
 * Builds the timing tab, made of seven duration items kept sorted by name. Each item is bound to
 * its own native configuration key and has its own range, unit and precision. The constructor
 * creates the items and loads their stored values right away. Restoring defaults changes only the
 * items in memory, and nothing reaches the native configuration until CommitTimingSettings stores
 * every item.
 */
namespace WPFCamtasia.Preferences
{
	using System.ComponentModel;
	using System.Windows.Input;
	using WPFCommonFiles.Collections;
	using InteropDependencies;
	using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
	using NativeConfigType = InteropDependencies.Registry.NativeConfigType;
	using WPFElementsRes.Properties;
	using WPFCommonViewModel.Command;
	using WPFCommonViewModel.ViewModel;

	internal class PreferencesTimingViewModel : ViewModelBase
	{
		#region Constants
		/// <summary>
		/// Conversion factors passed to each item. Durations shown in seconds are stored in
		/// milliseconds, except the placeholder, which is stored in whole seconds.
		/// </summary>
		private const int Milliseconds = 1000;
		private const int Second = 1;
		#endregion

		private readonly IEditorInterop _EditorInterop;

		public PreferencesTimingViewModel(IEditorInterop editorInterop)
		{
			// There is no null check here; a null interop is rejected with ArgumentNullException
			// by the first item's constructor.
			_EditorInterop = editorInterop;
			PreferencesTimingItems = LoadPreferencesTimingItems();
			LoadTimingSettings();
		}
		
		public SortableObservableCollection<PreferencesTimingItemViewModel, string> PreferencesTimingItems { get; }

		private SortableObservableCollection<PreferencesTimingItemViewModel, string> LoadPreferencesTimingItems()
		{
			// Each item takes a minimum, a maximum, a conversion factor and a number of fractional
			// digits, in that order. For example, production previews range from 10 to 60 seconds
			// with two digits, and placeholders from 1 to 3600 seconds with none.
			return new SortableObservableCollection<PreferencesTimingItemViewModel, string>(ptivm => ptivm.Name, ListSortDirection.Ascending)
			{
				new PreferencesTimingItemViewModel(_EditorInterop, Resources.IDS_Preferences_Timing_Animations, NativeConfigType.PreferencesAnimationLength, 0.1, 5, Milliseconds, 1),
				new PreferencesTimingItemViewModel(_EditorInterop, Resources.IDS_Preferences_Timing_Annotations, NativeConfigType.PreferencesAnnotationLength, 0.1, 60, Milliseconds, 1),
				new PreferencesTimingItemViewModel(_EditorInterop, Resources.IDS_Preferences_Timing_Captions, NativeConfigType.PreferencesCaptionLength, 0.1, 60, Milliseconds, 1),
				new PreferencesTimingItemViewModel(_EditorInterop, Resources.IDS_Preferences_Timing_Images, NativeConfigType.PreferencesImageLength, 0.1, 60, Milliseconds, 1),
				new PreferencesTimingItemViewModel(_EditorInterop, Resources.IDS_Preferences_Timing_Transitions, NativeConfigType.PreferencesTransitionLength, 0.1, 5, Milliseconds, 1),
				new PreferencesTimingItemViewModel(_EditorInterop, Resources.IDS_Preferences_Timing_ProductionPreviews, NativeConfigType.PreferencesProductionPreviewLength, 10, 60, Milliseconds, 2),
				new PreferencesTimingItemViewModel(_EditorInterop, Resources.IDS_Preferences_Timing_Placeholder, NativeConfigType.PreferencesPlaceholderLength, 1, 3600, Second, 0)
			};
		}

		/// <summary>
		/// Also called by the dialog after a reset, so the items show the reloaded configuration.
		/// </summary>
		public void LoadTimingSettings()
		{
			foreach (PreferencesTimingItemViewModel duration in PreferencesTimingItems)
			{
				duration.LoadDuration();
			}
		}

		public void CommitTimingSettings()
		{
			foreach (PreferencesTimingItemViewModel duration in PreferencesTimingItems)
			{
				duration.StoreDuration();
			}
		}
		
		private void SetDefaultTimings()
		{
			foreach (PreferencesTimingItemViewModel duration in PreferencesTimingItems)
			{
				duration.LoadDefaultDuration();
			}
		}

		private ICommand _RestoreDefaultsCommand;
		/// <summary>
		/// Created on first access and then reused. It can always execute and runs
		/// SetDefaultTimings, which leaves the stored values untouched until a commit.
		/// </summary>
		public ICommand RestoreDefaultsCommand => _RestoreDefaultsCommand ?? (_RestoreDefaultsCommand =
			                                          new RelayCommand(SetDefaultTimings, () => true));
	}
}
