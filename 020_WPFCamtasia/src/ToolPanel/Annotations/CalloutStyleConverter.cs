using System;
using InteropDependencies.Annotations;

namespace WPFCamtasia.ToolPanel.Annotations
{
    /// <summary>
    /// Reads the callout style kept in a project's "calloutStyle" metadata. A project without it,
    /// or with a name no style has, gets Basic, the style the annotation panel starts with.
    /// </summary>
    public static class CalloutStyleConverter
    {
        public static CalloutStyle StringToCalloutStyle(string style)
        {
            return Enum.TryParse(style, true, out CalloutStyle result) && Enum.IsDefined(typeof(CalloutStyle), result)
                ? result
                : CalloutStyle.Basic;
        }
    }
}
