/*
 * Sets out what the device frames view model must provide: an indeterminate-type flag, an
 * initialisation call, setting the frame from a string, and taking a list of revertable property
 * types.
 */
using System.Collections.Generic;
using WPFCommonFiles.CustomControls;
using System.Windows;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.Interfaces
{
	public interface IPropertiesPanelDeviceFramesViewModel
	{
		bool IsDeviceFrameTypeIndeterminate { get; set; }
		void Initialize();
		void UpdateDeviceFrameRevertableProperties(List<PropertyType> revertableProperties);
		void SetDeviceFrame(string value);
	}
}
