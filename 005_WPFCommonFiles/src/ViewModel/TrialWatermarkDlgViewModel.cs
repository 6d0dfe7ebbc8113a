using InteropDependencies.Registration;
using Prism.Events;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Production;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel;

/// <summary>
/// View model of the trial watermark dialog: holds the licence key the user types. The key is
/// checked by the dialog's product unlocker, never here.
/// </summary>
public class TrialWatermarkDlgViewModel : ViewModelBase
{
    /// <summary>
    /// Takes what the dialog hands in; the view binds the licence key and the provider's texts.
    /// </summary>
    public TrialWatermarkDlgViewModel(ITrialWatermarkGate trialWatermarkGate, IIdentityService identityService,
        IExportWatermarkDlgStringProvider exportWatermarkDlgStringProvider, IEventAggregator eventAggregator, ISimulateOffline simulateOffline)
    {
        StringProvider = exportWatermarkDlgStringProvider;
    }

    /// <summary>
    /// The texts of the two choices: producing with the watermark, or without it by entering a key.
    /// </summary>
    public IExportWatermarkDlgStringProvider StringProvider { get; }

    private string _licenseKey;
    public string LicenseKey
    {
        get => _licenseKey;
        set => SetProperty(ref _licenseKey, value);
    }
}
