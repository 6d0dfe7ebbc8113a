/*
 * Keeps the device-frame picker of the properties panel in step with the effect's video-path
 * property. Initialize loads the frames from a folder obtained from the program info gate and
 * gives every frame the same selection command. That command looks a frame up by name and assigns
 * SelectedDeviceFrame, whose setter writes the frame's source into the model inside a history
 * edit. In the other direction, SetDeviceFrame maps a model path back to a frame. The
 * indeterminate and missing-source flags then decide which of two derived visibility properties is
 * true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DeviceFrames;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Interfaces;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;
using EffectType = InteropDependencies.Effects.EffectType;
using FreezeType = InteropDependencies.Project.FreezeType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel
{
	public class PropertiesPanelDeviceFramesViewModel : ViewModelBase,
		IPropertiesPanelDeviceFramesViewModel
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IDeviceFramePopulator _deviceFramePopulator;
		private readonly IProgramInfoGate _programInfoGate;
		private readonly IGetPropertySetter _getPropertySetter;
		private readonly IHistoryFreezer _historyFreezer;

		private string _deviceFrameFolder;
		private ObservableCollection<DeviceFrame> _deviceFrameCollection;
		private bool _shouldShowMissingSourceMessage;
		private DeviceFrame _selectedDeviceFrame;
		private bool _shouldShowRevertDeviceFrameType;
		private bool _isDeviceFrameTypeIndeterminate;
		private ICommand _setSelectedDeviceFrameCommand;
		private ICommand _revertDeviceFrameCommand;

		public PropertiesPanelDeviceFramesViewModel(IPropertiesPanel propertiesPanel, IDeviceFramePopulator deviceFramePopulator, IProgramInfoGate programInfoGate, IGetPropertySetter getPropertySetter,IEffectsInfoProvider effectsInfoProvider, IHistoryFreezer historyFreezer)
		{	
			// All six dependencies are required. effectsInfoProvider is only exposed through
			// EffectsInfoProvider; the other five are kept in fields.
			if (propertiesPanel == null || deviceFramePopulator == null || programInfoGate == null || getPropertySetter == null || effectsInfoProvider == null || historyFreezer == null)
			{
				throw new ArgumentNullException();
			}
			_propertiesPanel = propertiesPanel;
			_deviceFramePopulator = deviceFramePopulator;
			_programInfoGate = programInfoGate;
			_getPropertySetter = getPropertySetter;
			_historyFreezer = historyFreezer;

			EffectsInfoProvider = effectsInfoProvider;
		}

		public IEffectsInfoProvider EffectsInfoProvider { get; }

		/// <summary>
		/// The folder is cached lazily. The gate is asked again on each read while the stored value
		/// is null or empty, and not again once it returns a non-empty path.
		/// </summary>
		public string DeviceFrameFolder
		{
			get
			{
				if (String.IsNullOrEmpty(_deviceFrameFolder))
				{
					_deviceFrameFolder = _programInfoGate.GetDeviceFrameFolder();
				}
				return _deviceFrameFolder;
			}
		}

		public ObservableCollection<DeviceFrame> DeviceFrameCollection
		{
			get { return _deviceFrameCollection; }
			set { SetProperty(ref _deviceFrameCollection, value, "DeviceFrameCollection"); }
		}

		/// <summary>
		/// This must run before the lookup methods can find anything, because until the collection
		/// is set they return null.
		/// </summary>
		public void Initialize()
		{
			PopulateDeviceFrames();
		} 
		
		/// <summary>
		/// These two properties are mutually exclusive, and both are false while the frame type is
		/// indeterminate. For example, indeterminate false with a missing source shows only the
		/// message.
		/// </summary>
		public bool ShouldShowHoverPreviewControl
		{
			get { return !IsDeviceFrameTypeIndeterminate && !ContainsMissingSource; }
		}
		public bool ShouldShowMissingSourceMessage
		{
			get { return !IsDeviceFrameTypeIndeterminate && ContainsMissingSource; }
		}

		/// <summary>
		/// The setter raises notifications for both derived visibility properties on every
		/// assignment, even when SetProperty reports no change.
		/// </summary>
		public bool ContainsMissingSource
		{
			get { return _shouldShowMissingSourceMessage; }
			set 
			{ 
				SetProperty(ref _shouldShowMissingSourceMessage, value, "ContainsMissingSource");
				OnPropertyChanged("ShouldShowMissingSourceMessage");
				OnPropertyChanged("ShouldShowHoverPreviewControl");
			}
		}

		public DeviceFrame SelectedDeviceFrame
		{
			get { return _selectedDeviceFrame; }
			set 
			{
				// The model is written only when the selection really changed and the new value is
				// not null, so clearing the selection never touches the model. The
				// StartControlEdit/EndControlEdit pair brackets the write as one device-frame
				// history edit.
				if (SetProperty(ref _selectedDeviceFrame, value, "SelectedDeviceFrame") && SelectedDeviceFrame != null)
				{
					_historyFreezer.StartControlEdit(FreezeType.DeviceFrames);
					_propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.DeviceFrameVideoPath, SelectedDeviceFrame.Source,  _getPropertySetter.GetPropertySetter(PropertyCategory.DeviceFrames));
					_historyFreezer.EndControlEdit(FreezeType.DeviceFrames, false);
				}
			}
		}

		public bool ShouldShowRevertDeviceFrameType
		{
			get { return _shouldShowRevertDeviceFrameType; }
			set { SetProperty(ref _shouldShowRevertDeviceFrameType, value, "ShouldShowRevertDeviceFrameType"); }
		}

		public bool IsDeviceFrameTypeIndeterminate
		{
			get { return _isDeviceFrameTypeIndeterminate; }
			set
			{
				SetProperty(ref _isDeviceFrameTypeIndeterminate, value, "IsDeviceFrameTypeIndeterminate");
				// Turning indeterminate on clears the selection through the setter above, which
				// skips the model write for null.
				if (value)
				{
					SelectedDeviceFrame = null;	
				}
				OnPropertyChanged("ShouldShowMissingSourceMessage");
				OnPropertyChanged("ShouldShowHoverPreviewControl");
			}
		}

		public ICommand SetSelectedDeviceFrameCommand
		{
			// The command is created once and shared by every frame. Its string parameter is the
			// frame name, which is routed to SetSelectedDeviceFrame.
			get { return _setSelectedDeviceFrameCommand ?? (_setSelectedDeviceFrameCommand = new RelayCommand<string>(SetSelectedDeviceFrame, x => true)); }
		}

		public ICommand RevertDeviceFrameCommand
		{
			get { return _revertDeviceFrameCommand ?? (_revertDeviceFrameCommand = new RelayCommand(RevertDeviceFrame, () => true)); }
		}

		public void SetSelectedDeviceFrame(string deviceFrameName)
		{
			var frame = GetDeviceFrameFromName(deviceFrameName);
			// An unknown name is ignored and leaves the current selection as it was.
			if (frame != null)
			{
				SelectedDeviceFrame = frame;
			}
		}

		/// <summary>
		/// The name must match exactly. If two frames share a name, the first one in collection
		/// order wins.
		/// </summary>
		public DeviceFrame GetDeviceFrameFromName(string deviceFrameName)
		{
			var deviceFrameCollection = DeviceFrameCollection;
			return deviceFrameCollection == null ? 
				null : 
				deviceFrameCollection.FirstOrDefault(item => item.Name == deviceFrameName);
		}

		public DeviceFrame GetDeviceFrameFromSourceFileName(string deviceFrameVideoPath)
		{
			var deviceFrameCollection = DeviceFrameCollection;
			return deviceFrameCollection == null ? 
				null :
				deviceFrameCollection.FirstOrDefault(item => item.Source == deviceFrameVideoPath);
		}

		/// <summary>
		/// Syncs the view from a model path and reads IsDeviceFrameTypeIndeterminate, so that flag
		/// must be set first. A path with no matching Source, such as a file not in the loaded
		/// folder, clears the selection. Unless the type is indeterminate, it also sets
		/// ContainsMissingSource. A found frame that differs from the current one goes through the
		/// setter's model write.
		/// </summary>
		public void SetDeviceFrame(string deviceFrameNameInModel)
		{
			SelectedDeviceFrame = GetDeviceFrameFromSourceFileName(deviceFrameNameInModel);
			ContainsMissingSource = SelectedDeviceFrame == null && !IsDeviceFrameTypeIndeterminate;
		}

		/// <summary>
		/// If the populator throws ArgumentException, the previous collection and its commands stay
		/// as they were. SetDeviceFrameCommand runs only after a successful load.
		/// </summary>
		public void PopulateDeviceFrames()
		{
			try
			{
				DeviceFrameCollection = _deviceFramePopulator.Populate(DeviceFrameFolder);
				SetDeviceFrameCommand();
			}
			catch (ArgumentException)
			{
				// Catched and ignored
			}
		}

		private void SetDeviceFrameCommand()
		{
			if (DeviceFrameCollection == null)
			{
				return;
			}
			foreach (var deviceFrame in DeviceFrameCollection)
			{
				deviceFrame.SetDeviceFrameCommand = SetSelectedDeviceFrameCommand;
			}
		}

		/// <summary>
		/// Reverts only the video-path property of the device-frame effect.
		/// </summary>
		public void RevertDeviceFrame()
		{
			IEnumerable<PropertyType> revertList = new List<PropertyType> {PropertyType.DeviceFrameVideoPath};
			_propertiesPanel.RevertEffect(EffectType.DeviceFrame, revertList, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.DeviceFrames));
		}

		/// <summary>
		/// Shows the revert button exactly when the video path is among the revertable properties.
		/// A null list throws.
		/// </summary>
		public void UpdateDeviceFrameRevertableProperties(List<PropertyType> revertableProperties)
		{
			ShouldShowRevertDeviceFrameType = revertableProperties.Contains(PropertyType.DeviceFrameVideoPath);
		}
	}
}
