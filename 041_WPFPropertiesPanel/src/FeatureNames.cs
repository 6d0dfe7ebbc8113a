/*
 * String constant keys for named features, here the quick properties outline.
 */
namespace WPFPropertiesPanel
{
    public static class FeatureNames
    {
        public const string QuickPropertiesOutline = "QuickPropertiesOutline";
    }
}
