/*
 * Holds one device frame offered for removal: name, file path, a removable flag and a selection
 * flag the dialog toggles.
 */
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class RemovableDeviceFrame
    {
        public bool IsSelected { get; set; }
        public string Name { get; private set; }
        public string FullPath { get; private set; }
        public bool IsRemovable { get; private set; }

        public RemovableDeviceFrame(string name, string fullPath, bool isRemovable)
        {
            Name = name;
            FullPath = fullPath;
            IsRemovable = isRemovable;
        }

        public string DisplayName
        {
            get
            {
                // Non-removable frames show their name inside the in-use resource format string,
                // not the bare name.
                if (!IsRemovable)
                {
                    return string.Format(Resources.IDS_In_Use, Name);
                }
                return Name;
            }
        }
    }
}
