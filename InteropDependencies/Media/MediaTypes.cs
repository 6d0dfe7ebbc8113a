/*
 * Bit flags for media kinds held in a long, so one value can mark several kinds; test a kind with
 * bitwise AND or HasFlag.
 */
using System;

namespace InteropDependencies.Media
{
    /// <summary>
    /// The kinds of media the engine reports for a clip, a bin item or a media segment; a value may combine
    /// several flags.
    /// </summary>
    [Flags]
    public enum MediaTypes : long
    {
        /// <summary>
        /// HasFlag(MediaTypes.None) is true for every value, so test for no flags with == None
        /// instead.
        /// </summary>
        None = 0x0,
        /// <summary>
        /// Example: Audio | Video is 0x3; (0x3 &amp; Video) != 0 is true, while (0x3 &amp; Image)
        /// is 0.
        /// </summary>
        Audio = 0x1,
        Video = 0x2,
        Image = 0x4,
        Callout = 0x8,
        Group = 0x10,
        Transition = 0x20,
        Trec = 0x100,
        Placeholder = 0x200,
        /// <summary>
        /// The 1L keeps the shifts in 64 bits: as int, 1 &lt;&lt; 32 would give 1 and collide with
        /// Audio, and 1 &lt;&lt; 31 would be negative.
        /// </summary>
        AudioOnly = 1L << 10,
        BinItemTypeImageCollection = 1L << 11,
        CalloutOnly = 1L << 12,
        Caption = 1L << 13,
        CaptionsOnly = 1L << 14,
        Cursor = 1L << 15,
        ExternalVideo = 1L << 16,
        Graphics = 1L << 17,
        ImageOnly = 1L << 18,
        NoMedia = 1L << 19,
        OffscreenEdit = 1L << 20,
        PIP = 1L << 21,
        PlaceholderMaxNoMedia = 1L << 22,
        QuizVideoAudio = 1L << 23,
        Rev = 1L << 24,
        RevMedia = 1L << 25,
        SOUND = 1L << 26,
        Screen = 1L << 27,
        ScreenImage = 1L << 28,
        ScreenVideo = 1L << 29,
        SimpleMediaGroup = 1L << 30,
        Sound = 1L << 31,
        Still = 1L << 32,
        TRANSITION = 1L << 33,
        TSCPS = 1L << 34,
        Text = 1L << 35,
        Title = 1L << 36,
        TransitionMedia = 1L << 37,
        TransitionMin = 1L << 38,
        TrecMobileImageOnly = 1L << 39,
        TrecMobileOnly = 1L << 40,
        TrecOnly = 1L << 41,
        VideoAudio = 1L << 42
    }
}
