/*
 * Holds the export width, height and frame rate for a dialog, notifying bound views when they
 * change. Initialize seeds the size from the current editing dimensions, each rounded to an even
 * number, turns on aspect locking and copies the project frame rate. While aspect locking is on,
 * setting one dimension rescales the other by the same ratio.
 */
using System;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using Prism.Mvvm;
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.Exporter
{
    public class ExporterDialogAdvancedSettingsViewModel : BindableBase
    {
        private readonly IEditingDimensionsDlg _editingDimensionsGate;
        private readonly IProjectRatesProvider _projectRatesProvider;

        private int _width;
        private int _height;
        private bool _keepAspectRatio;
        /// <summary>
        /// Stays 30 until Initialize copies the project rate.
        /// </summary>
        private int _frameRate = 30;

        public ExporterDialogAdvancedSettingsViewModel(IEditingDimensionsDlg editingDimensionsGate, IProjectRatesProvider projectRatesProvider)
        {
            _editingDimensionsGate = editingDimensionsGate ?? throw new ArgumentNullException(nameof(editingDimensionsGate));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        }

        public void Initialize()
        {
            var dim = _editingDimensionsGate.GetCurrentDimensions();

            // Halving, rounding and doubling gives the nearest even value; Math.Round rounds
            // halves to even, so 1081 gives 1080 and 1083 gives 1084.
            _width = ((int)Math.Round(dim.Width / 2.0)) * 2;
            _height = ((int)Math.Round(dim.Height / 2.0)) * 2;

            KeepAspectRatio = true;
            FrameRate = _projectRatesProvider.FrameRate;
        }

        public int Width
        {
            get => _width;
            set
            {
                // The ratio is taken before SetProperty overwrites the old width; a zero old width
                // gives 1, so the height stays as it is. Example: width 1920 to 1280 gives about
                // 0.667, so height 1080 becomes 720.
                var ratio = (_width != 0) ? ((double)value / _width) : 1;
                if (SetProperty(ref _width, value))
                {
                    // Writes the field rather than the Height property, so the Height setter does
                    // not rescale the width in turn.
                    _height = KeepAspectRatio ? ((int)(Math.Round(_height * ratio / 2.0) * 2.0)) : _height;
                    RaisePropertyChanged(nameof(Height));
                }
            }
        }

        public int Height
        {
            get => _height;
            set
            {
                // Mirrors the Width setter.
                var ratio = (_height != 0) ? ((double)value / _height) : 1;
                if (SetProperty(ref _height, value))
                {
                    _width = KeepAspectRatio ? ((int)(Math.Round(_width * ratio / 2.0) * 2.0)) : _width;
                    RaisePropertyChanged(nameof(Width));
                }
            }
        }

        public bool KeepAspectRatio
        {
            get => _keepAspectRatio;
            set => SetProperty(ref _keepAspectRatio, value);
        }

        public int FrameRate
        {
            get => _frameRate;
            private set => SetProperty(ref _frameRate, value);
        }
    }
}
