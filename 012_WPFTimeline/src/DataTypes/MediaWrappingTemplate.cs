/*
 * Three named choices for how media content is wrapped.
 */
namespace WPFTimeline.DataTypes
{
    public enum MediaWrappingTemplate
    {
        Full,
        WrapperMediaTemplate,
        LiteWrapperMediaTemplate
    }
}
