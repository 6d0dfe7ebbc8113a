namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The order in which the characters of a per-character behavior animate, read from and written to the engine as an int. Written from its callers:
    /// the members they name, no others.
    /// </summary>
    public enum BehaviorCharacterOrderType
    {
        None,
        Unknown,
        Mixed,
        FirstToLast,
        LastToFirst,
        Random,
        Simultaneous,
        CenterToOut,
        OutToCenter,
        LeftToRight,
        RightToLeft,
        RippleOut,
        RippleIn,
        Diagonal,
        Antidiagonal,
        TopDown,
        BottomUp,
        CharByWord,
        CharByWordCenter,
        CharByWordRandom,
        CharByWordReverse,
        CharByLine,
        CharByLineCenter,
        CharByLineRandom,
        CharByLineReverse,
        CharByLineTopToBottom,
        CharByLineBottomToTop,
        CharBy,
        CharByCenter,
        CharByRandom,
        CharByReverse,
        TwoAtATimeDownstage,
        TwoAtATimeUpstage,
        SideOut,
        SideIn,
        DownUp,
        UpDown,
        CenterOut,
        OutsideIn,
        VerticalCenterOut,
        VerticalOutsideIn,
        Alphabetical,
        ReverseAlphabetical
    }
}
