/*
 * Pairs a PathInterpolaterType with a localized display name so the easing choices can be listed
 * by type. The name is looked up from the resources on every read.
 */
using InteropDependencies.PathEdit;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.PathEdit
{
    public class PathInterpolaterTypeItem
    {
        /// <summary>
        /// Set once in the constructor and never changed.
        /// </summary>
        public PathInterpolaterType Type { get; }

        public PathInterpolaterTypeItem(PathInterpolaterType type)
        {
            Type = type;
        }

        public string DisplayName => ToDisplayName();

        private string ToDisplayName()
        {
            switch (Type)
            {
                case PathInterpolaterType.TypeEaseBoth:
                    return Resources.IDS_Path_Interpolater_Type_EaseBoth;
                case PathInterpolaterType.TypeEaseIn:
                    return Resources.IDS_Path_Interpolater_Type_EaseIn;
                case PathInterpolaterType.TypeEaseOut:
                    return Resources.IDS_Path_Interpolater_Type_EaseOut;
                case PathInterpolaterType.TypeEaseNone:
                    return Resources.IDS_Path_Interpolater_Type_EaseNone;
                // Any other value, such as Unknown, gets an empty name.
                default:
                    return string.Empty;
            }
        }
    }
}
