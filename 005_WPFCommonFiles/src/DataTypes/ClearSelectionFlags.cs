using System.Diagnostics.CodeAnalysis;
using System;

namespace WPFCommonFiles.DataTypes
{

    // These are flags used to when clearing selection- 
    // Mostly to hold selection while retaining gui state on other aspects of the production.
    [FlagsAttribute]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum ClearSelectionFlags
    {
        /// <summary>
        /// Each member is one bit, so members combine with |; ExceptNone is 0, so every kind of
        /// selection is cleared.
        /// </summary>
        ExceptNone = 0,
        ExceptMedia = (1 << 0),
        ExceptMarkers = (1 << 1),
        ExceptQuizzes = (1 << 2),
        ExceptKeyframes = (1 << 3),
        ExceptEffects = (1 << 4),
        ExceptTransitions = (1 << 5),
    };
}
