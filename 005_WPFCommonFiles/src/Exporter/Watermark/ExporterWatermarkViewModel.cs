/*
 * Exposes the include-watermark choice, and a command that opens the watermark options dialog over
 * the exporter dialog. The flag is copied from the shared watermark service in Initialize and
 * written back only in SaveWatermark, so changes to it stay local until then. The dialog's values,
 * by contrast, go into the service as soon as the user confirms.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Exporter.Watermark
{
    public class ExporterWatermarkViewModel : BindableBase
    {
        private readonly IReusableDialogFactory _dialogFactory;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IWatermarkService _watermarkService;

        private bool _includeWatermark = false;

        public ExporterWatermarkViewModel(IReusableDialogFactory dialogFactory,
            IReusableDialogWrapper reusableDialogWrapper,
            IWatermarkService watermarkService)
        {
            _dialogFactory = dialogFactory ?? throw new ArgumentNullException(nameof(dialogFactory));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _watermarkService = watermarkService ?? throw new ArgumentNullException(nameof(watermarkService));

            OpenWatermarkOptionsDialogCommand = new DelegateCommand(OpenWatermarkOptionsDialog);
        }
        public DelegateCommand OpenWatermarkOptionsDialogCommand { get; }

        public bool IncludeWatermark
        {
            get { return _includeWatermark; }
            set
            {
                SetProperty(ref _includeWatermark, value);
            }
        }

        public void Initialize()
        {
            // Call this before showing the control so the flag matches the service. Without this
            // call, the flag keeps its default of false.
            IncludeWatermark = _watermarkService.Watermark.IncludeWatermark;
        }

        private void OpenWatermarkOptionsDialog()
        {
            WatermarkOptionsDialog watermarkOptionsDialog = _dialogFactory.Create<WatermarkOptionsDialog>();
            var watermarkOptionsDialogViewModel = watermarkOptionsDialog.DataContext as WatermarkOptionsDialogViewModel;
            // The exporter dialog window is used as the owner, so the options dialog opens modally
            // over it.
            var exporterDialog = _dialogFactory.GetWindow<ExporterDialog>();

            //opacity, scale, xOffset and yOffset are represent as a value from 0-1 but we want to show percentages in the UI
            watermarkOptionsDialogViewModel.Initialize(_watermarkService.Watermark);

            //DialogResult is true only if user clicked Ok.  otherwise it's false.
            bool dialogResult = _reusableDialogWrapper.ShowModal(watermarkOptionsDialog, exporterDialog, false);


            // The dialog works in percentages, so each value is divided by 100 on the way back.
            // For example, a Scale of 75 is stored as 0.75 and an XOffset of 90 as 0.9. On cancel,
            // the service's values are left as they were.
            if (dialogResult)
            {
                _watermarkService.Watermark.XOffset = watermarkOptionsDialogViewModel.XOffset / 100.0;
                _watermarkService.Watermark.YOffset = watermarkOptionsDialogViewModel.YOffset / 100.0;
                _watermarkService.Watermark.Scale = watermarkOptionsDialogViewModel.Scale / 100.0;
                _watermarkService.Watermark.Opacity = watermarkOptionsDialogViewModel.Opacity / 100.0;
                _watermarkService.Watermark.ImagePath = watermarkOptionsDialogViewModel.WatermarkImagePath;
            }

            // The dialog view model is disposed after the dialog closes, whether or not the user
            // confirmed.
            watermarkOptionsDialogViewModel.Dispose();
        }

        /// <summary>
        /// Commits IncludeWatermark to the shared watermark; until this runs, the service keeps its
        /// previous value.
        /// </summary>
        public void SaveWatermark()
        {
            _watermarkService.Watermark.IncludeWatermark = IncludeWatermark;
        }
    }
}
