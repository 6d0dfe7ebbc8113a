using System;
using System.Threading.Tasks;
using WPFCommonViewModel.ViewModel;

namespace SupportTool.Main
{
    /// <summary>
    /// Dialog view model that runs the licence diagnostic as soon as it is built: the selected
    /// product's licence caches are collected into a zip that is saved to the desktop.
    /// </summary>
    class LicensingDiagnosticsViewModel : ViewModelBase
    {
        private readonly IManager _manager;
        private readonly string _product;
        private string _resultHeaderText;
        private string _resultMessageText;
        private bool _processRunning;

        public string ResultHeaderText
        {
            get => _resultHeaderText;
            set => SetProperty(ref _resultHeaderText, value, nameof(ResultHeaderText));
        }

        public string ResultMessageText
        {
            get => _resultMessageText;
            set => SetProperty(ref _resultMessageText, value, nameof(ResultMessageText));
        }

        public bool ProcessRunning
        {
            get => _processRunning;
            set => SetProperty(ref _processRunning, value, nameof(ProcessRunning));
        }

        public LicensingDiagnosticsViewModel(IManager manager, string product)
        {
            _manager = manager;
            _product = product;
            _processRunning = true;
            ResultHeaderText = Resources.PreparingHeader;
            ResultMessageText = Resources.PreparingMessage;

            BeginDiagnostics();
        }

        private async void BeginDiagnostics()
        {
            await Task.Run(RunDiagnostics);
        }

        /// <summary>
        /// The steps run in the order IManager declares, with only the licensing files collected.
        /// Any failure shows the failure text; the workspace and zip are always cleaned up.
        /// </summary>
        private void RunDiagnostics()
        {
            var sender = new SendToDesktop();
            SendResult result = SendResult.Fail;

            try
            {
                _manager.CreateTempWorkspace();
                _manager.CollectLicensingFiles();
                _manager.ZipWorkspace();
                result = _manager.SendFiles(sender);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                _manager.CleanUp();
            }

            bool saved = result == SendResult.Success;
            ResultHeaderText = saved ? sender.StatusHeader : Resources.DiagnosticsFailedHeader;
            ResultMessageText = saved ? sender.StatusMessage : string.Format(Resources.DiagnosticsFailedMessage, _product);
            ProcessRunning = false;
        }
    }
}
