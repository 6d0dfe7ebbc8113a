/*
 * Empty shared base so the banner can hold any state view model.
 */
using Prism.Mvvm;

namespace WPFCommonFiles.Updater
{
    public abstract class UpdaterStateViewModelBase : BindableBase
    {
    }
}
