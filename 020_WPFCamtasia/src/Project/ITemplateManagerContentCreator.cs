namespace WPFCamtasia.Project
{
    /// <summary>
    /// ITemplateManagerContentCreator defines an interface for
    /// creating the content required to show the TemplateManager
    /// in a ContentDialog.
    /// </summary>
    public interface ITemplateManagerContentCreator
    {
        /// <summary>
        /// Builds the dialog content that hosts the given template manager view model.
        /// </summary>
        TemplateManagerContent Create(TemplateManagerViewModel templateManagerViewModel);
    }
}
