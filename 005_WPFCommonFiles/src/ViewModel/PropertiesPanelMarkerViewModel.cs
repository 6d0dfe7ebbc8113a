/*
 * Holds one marker's name, thumbnail and ids for a properties panel, and sends name edits and
 * deletion back through IPropertiesPanel. A MediaId above zero picks the media overloads;
 * otherwise the timeline overloads are used. Because the constructor sets the ids before the name,
 * the first name assignment already reaches the panel.
 */
using InteropDependencies;
using InteropDependencies.PropertiesPanel;
using System;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFCommonFiles.ViewModel
{
	public class PropertiesPanelMarkerViewModel : ViewModelBase
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private string _MarkerName;
		private ImageSource _thumbnail;
		private bool _isMarkerNameFocused;
		private ICommand _DeleteMarkerCommand;

		public PropertiesPanelMarkerViewModel(IPropertiesPanel propertiesPanel,
			ObjectId markerId, ObjectId mediaId, string markerName, string markerIdentifier)
		{
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			MarkerId = markerId;
			MediaId = mediaId;
			// The ids must be set before this line, since a changed name calls the panel at once
			// using MediaId and MarkerId.
			MarkerName = markerName;
			MarkerIdentifier = markerIdentifier;
		}

		/// <summary>
		/// The MarkerName setter does not check this limit.
		/// </summary>
		public int MaxMarkerNameLength { get; } = 200;

		public string MarkerName
		{
			get => _MarkerName;
			set
			{
				// The panel is told only when SetProperty reports a change, so assigning the same
				// name again sends nothing.
				if (SetProperty(ref _MarkerName, value))
				{
					// For example, MediaId 5 goes to ChangeMarkerTextOnMedia, while MediaId 0 goes
					// to ChangeMarkerTextOnTimeline.
					if (MediaId > 0)
					{
						_propertiesPanel.ChangeMarkerTextOnMedia(MediaId, MarkerId, MarkerName);
					}
					else
					{
						_propertiesPanel.ChangeMarkerTextOnTimeline(MarkerId, MarkerName);
					}
				}
			}
		}

		public ImageSource Thumbnail
		{
			get => _thumbnail;
			set
			{
				SetProperty(ref _thumbnail, value);
			}
		}

		public ObjectId MediaId { get; set; }

		public ObjectId MarkerId { get; set; }

		public string MarkerIdentifier { get; set; }

		public bool IsMarkerNameFocused
		{
			get => _isMarkerNameFocused;
			set { SetProperty(ref _isMarkerNameFocused, value); }
		}

		void DeleteMarker()
		{
			// Uses the same MediaId test as the name setter, so edits and deletion target the same
			// owner.
			if (MediaId > 0)
			{
				_propertiesPanel.DeleteMarker(MediaId, MarkerId);
			}
			else
			{
				_propertiesPanel.DeleteMarker(MarkerId);
			}
		}

		/// <summary>
		/// The command is built on first access and then cached, and its can-execute always returns
		/// true.
		/// </summary>
		public ICommand DeleteMarkerCommand => _DeleteMarkerCommand ??= new RelayCommand(() => DeleteMarker(),
			                                       () =>
			                                       {
				                                       return true;
			                                       });
	}
}
