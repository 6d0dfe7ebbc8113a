/*
 * Shared view model for one quick property in the editor. It holds the property's name, its fixed
 * type and the observable collection of linked objects, plus flags for linking to the property
 * above and for highlighting the upper and lower drop zones. Settable values go through
 * SetProperty from ViewModelBase. LinkedObjectsCount and CanUnlinkLinkedObjects are computed from
 * the collection, so a CollectionChanged handler raises change notices for both whenever the
 * collection changes. Subclasses override GetThemeMappings to report their theme keys.
 */
using InteropDependencies.QuickProperties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.QuickProperties
{
	public class QuickPropertyEditorBaseViewModel : ViewModelBase, IQuickPropertyEditorQuickProperty
	{
		private string _name;
		private bool _canBeLinkedToQuickPropertyAbove;
		private bool _shouldHighlightUpperDropZone;
		private bool _shouldHighlightLowerDropZone;

		public QuickPropertyEditorBaseViewModel(string name, ObservableCollection<QuickPropertyLinkedObject> linkedObjects, QuickPropertyType type)
		{
			Name = name ?? throw new ArgumentNullException(nameof(name));
			LinkedObjects = linkedObjects ?? throw new ArgumentNullException(nameof(linkedObjects));
			Type = type;
			// The caller's collection keeps a reference to this view model through this handler
			// for as long as the subscription stays in place.
			LinkedObjects.CollectionChanged += LinkedObjects_CollectionChanged;
		}

		private void LinkedObjects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnPropertyChanged(nameof(LinkedObjectsCount));
			OnPropertyChanged(nameof(CanUnlinkLinkedObjects));
		}

		public string Name
		{
			get => _name;
			set => SetProperty(ref _name, value);
		}

		public QuickPropertyType Type { get; }

		public bool CanBeLinkedToQuickPropertyAbove
		{
			get => _canBeLinkedToQuickPropertyAbove;
			set => SetProperty(ref _canBeLinkedToQuickPropertyAbove, value);
		}

		/// <summary>
		/// Unlinking needs at least two linked objects, so a count of 0 or 1 gives false.
		/// </summary>
		public bool CanUnlinkLinkedObjects => LinkedObjects.Count > 1;

		/// <summary>
		/// Quick property types without theme resources inherit this empty result.
		/// </summary>
		public virtual IReadOnlyDictionary<string, string> GetThemeMappings()
		{
			return new Dictionary<string, string>();
		}

		public bool ShouldHighlightUpperDropZone
		{
			get => _shouldHighlightUpperDropZone;
			set => SetProperty(ref _shouldHighlightUpperDropZone, value);
		}

		public bool ShouldHighlightLowerDropZone
		{
			get => _shouldHighlightLowerDropZone;
			set => SetProperty(ref _shouldHighlightLowerDropZone, value);
		}

		public ObservableCollection<QuickPropertyLinkedObject> LinkedObjects { get; }
		public int LinkedObjectsCount => LinkedObjects.Count;
	}
}
