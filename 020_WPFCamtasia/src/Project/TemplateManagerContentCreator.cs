namespace WPFCamtasia.Project
{
    /// <summary>
    /// Creates the template manager's dialog content around the given view model.
    /// </summary>
    public class TemplateManagerContentCreator : ITemplateManagerContentCreator
    {
        public TemplateManagerContent Create(TemplateManagerViewModel templateManagerViewModel)
        {
            return new TemplateManagerContent(templateManagerViewModel);
        }
    }
}
