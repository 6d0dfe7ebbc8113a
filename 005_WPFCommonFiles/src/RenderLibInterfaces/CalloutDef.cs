namespace WPFCommonFiles.RenderLibInterfaces
{
   //This class is used to maintain the callout types.  Don't add an entries or
   //actual callout code to this class.  This class is to make it so that callouts
   //don't need to each create their own interface.
    public  sealed class CalloutDef
    {
        /// <summary>
        /// These strings are type identifiers compared elsewhere, so changing a value breaks
        /// matching against existing callouts.
        /// </summary>
        public const string typeSVG = "TypeWinSVG"; 
        public const string typeXML = "TypeWinXML"; 
        public const string typeKey = "TypeWinKey"; 
        public const string typeBlur = "TypeWinBlur"; 
        public const string typeHighlighter = "TypeWinHighlighter"; 
        public const string typeSpotlight="TypeWinSpotlight";
        public const string typePixelate = "TypeWinPixelate";
        public const string typeText = "TypeWinText";
        public const string typeHotspot = "TypeWinHotspot";
        public const string typeImage = "TypeWinImage";
		public const string typeLine = "TypeWinLine";
		public const string typeSimple = "TypeWinSimple";
		/// <summary>
		/// The only value not in the TypeWin form.
		/// </summary>
		public const string typeRemix = "remix";

        /// <summary>
        /// Private constructor keeps this a holder of constants only.
        /// </summary>
        private CalloutDef()
        {
        }
    }
}
