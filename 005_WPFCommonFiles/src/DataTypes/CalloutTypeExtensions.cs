using System;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The panel's callout kinds as the engine names them: each goes to the engine's kind of the same name.
    /// </summary>
    public static class CalloutTypeExtensions
    {
        public static InteropDependencies.Annotations.CalloutType ToInteropType(this CalloutType calloutType)
        {
            string name = calloutType == CalloutType.Highlighter ? nameof(CalloutType.Highlighter) : calloutType.ToString();
            return Enum.Parse<InteropDependencies.Annotations.CalloutType>(name);
        }
    }
}
