using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.DataTypes
{
    //to determine where the context menu was created from, it's different for mac.
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum ContextMenuType
    {
       /// <summary>
       /// PlayerView is 0 and the default.
       /// </summary>
       PlayerView,
       MediaView
    }
}
