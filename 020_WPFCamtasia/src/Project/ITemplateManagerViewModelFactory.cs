/*
 * Factory that hands out a TemplateManagerViewModel, so callers don't construct it themselves.
 */
namespace WPFCamtasia.Project
{
    public interface ITemplateManagerViewModelFactory
    {
        TemplateManagerViewModel Create();
    }
}
