namespace WPFCommonControls.UIProperties
{
    /// <summary>
    /// Sizes shared by the editor's panels, for x:Static in XAML.
    /// </summary>
    public static class UIConstants
    {
        /// <summary>
        /// The narrowest the side panels (media bin, library) get.
        /// </summary>
        public const double MCAPP_SIDE_PANEL_WIDTH_MIN = 240;

        /// <summary>
        /// The tallest a row of the properties panel's stack gets.
        /// </summary>
        public const double PROPERTIES_STACK_PANEL_MAX_HEIGHT = 600;
    }
}
