namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// Drag format strings are built by joining constants at compile time.
    /// </summary>
    public static class DragIdentifiers
    {
        // **************the licensed app drag and drop identifier**************
        //WPF can share drags between TSC and CS but they wont pass includefileformats 
        public const string MAJOR_ID = "CAMTASIA_20";

        /// <summary>
        /// Formats ending with DRAG_SEPARATOR carry a subitem after the separator; the media and
        /// asset formats have none.
        /// </summary>
        public const string ANIMATION_DRAG_ID = MAJOR_ID + "_ANIMATION_FORMAT*";
        public const string EFFECT_DRAG_ID = MAJOR_ID + "_EFFECT_FORMAT*";
        public const string TRANSITION_DRAG_ID = MAJOR_ID + "_TRANSITION_FORMAT*";
        public const string CALLOUT_DRAG_ID = MAJOR_ID + "_CALLOUT_FORMAT*";
        public const string MEDIABIN_DRAG_ID = MAJOR_ID + "_MEDIA_FORMAT";
        public const string LIBRARY_DRAG_ID = MAJOR_ID + "_ASSET_FORMAT";


        //DRAG_SEPARATOR to be used between Drag Identifiers having single subitem
        public const char DRAG_SEPARATOR = '*';
        //SUBITEM_SEPARATOR to be used between subitems( 1st, 2nd ...) of a Drag Identifier having more than one subitem
        public const char DRAG_SUBITEM_SEPARATOR = '|';
        // Count of subitems, if the below constants are changed the builder of attribute also needs to be changed accordigly
        // EFFECT_DRAGCONTENT_SUBITEMCOUNT include one is for DragContent which is the first subitem 
        public const int EFFECT_DRAGCONTENT_SUBITEMCOUNT = 2;
    }
}
