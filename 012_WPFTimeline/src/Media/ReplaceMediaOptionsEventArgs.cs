/*
 * Carries three read-only flags telling listeners which replace-media options to show: the clip
 * speed option, the trim options and the single replace option.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WPFTimeline.Media
{
    [ExcludeFromCodeCoverage]
    public class ReplaceMediaOptionsEventArgs : EventArgs
    {
        /// <summary>
        /// Each flag is set only here, and the getter-only properties keep the args unchanged after
        /// construction.
        /// </summary>
        public ReplaceMediaOptionsEventArgs(bool shouldShowClipSpeedOption, bool shouldShowTrimOptions, bool shouldShowSingleReplaceOption)
        {
            ShouldShowClipSpeedOption = shouldShowClipSpeedOption;
            ShouldShowTrimOptions = shouldShowTrimOptions;
            ShouldShowSingleReplaceOption = shouldShowSingleReplaceOption;
        }

        public bool ShouldShowClipSpeedOption { get; }

        public bool ShouldShowTrimOptions { get; }

        public bool ShouldShowSingleReplaceOption { get; }
    }
}
