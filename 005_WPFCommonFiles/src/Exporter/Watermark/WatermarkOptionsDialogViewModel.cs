/*
 * Drives the watermark options dialog. It loads a watermark image from a file, keeps scale,
 * opacity and position as whole percentages, and redraws a preview of the watermark over a project
 * thumbnail whenever one of them changes. Initialize copies a WatermarkInfo's fractions into the
 * percentage fields and loads its image; the project thumbnail is then fetched on a worker task,
 * and the preview is redrawn once it arrives. A GDI+ copy of the watermark is held for drawing and
 * released by Dispose. Load and preview failures are logged and reported in a modal error dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.Luma;
using WPFSharedFiles.Dialogs;
using WPFCommonFiles.Production;
using WPFSharedFiles;
using System.Windows.Media.Imaging;
using Drawing = System.Drawing;
using SharedManagedTypes.Logging;
using Prism.Commands;
using System.ComponentModel;
using NeverTranslateNS;
using static NeverTranslateNS.NeverTranslateClass;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Helpers;
using SharedManagedTypes.SupportedFileExtensions;
using static System.Math;
using System.Windows;

namespace WPFCommonFiles.Exporter.Watermark
{
    public class WatermarkOptionsDialogViewModel : ReusableDialogViewModel, IDisposable
    {
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly IErrorLogger _errorLogger;
        private readonly IProductionProjectProvider _productionProjectProvider;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private int _scale;
        private int _opacity;
        private int _xOffset;
        private int _yOffset;
        /// <summary>
        /// GDI+ copy of the loaded watermark used for drawing the preview; disposed and replaced on
        /// each successful load and released in Dispose.
        /// </summary>
        private Drawing.Image _gdiWatermarkImage;
        private BitmapSource _watermarkImage;
        private BitmapSource _watermarkPreviewImage;
        /// <summary>
        /// Project frame sized to fit the preview; null until GetProjectFrameAsync finishes, and
        /// until then the preview is drawn on a blank bitmap.
        /// </summary>
        private BitmapSource _projectThumbnail;
        /// <summary>
        /// Factor from project pixels to preview pixels; keeps its value when the project already
        /// fits within the preview bounds.
        /// </summary>
        private double _projectThumbnailScale = 1.0;

        public DelegateCommand SelectWatermarkFileCommand { get; }

        /// <summary>
        /// Patterns removed from the image filter offered by the file dialog, so these formats
        /// can't be picked there.
        /// </summary>
        public IEnumerable<string> UnsupportedWatermarkFileExtensions { get; } = new List<string> { NeverTranslate("*.tif"), NeverTranslate("*.tiff"), NeverTranslate("*.gif") };

        /// <summary>
        /// Bounds that ScaleToFitPreview fits the project into.
        /// </summary>
        public int PreviewWindowWidth { get; } = 400;
        public int PreviewWindowMaxHeight { get; } = 400;

        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException; the primary
        /// button is not made the default.
        /// </summary>
        public WatermarkOptionsDialogViewModel(IOpenFileDialogWrapper openFileDialogWrapper,  IErrorLogger errorLogger, IProductionProjectProvider ProductionProjectProvider, IReusableDialogWrapper reusableDialogWrapper, ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder)
        {
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _productionProjectProvider = ProductionProjectProvider ?? throw new ArgumentNullException(nameof(ProductionProjectProvider));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));

            HeaderText = Resources.IDS_Exporter_Watermark_OptionsDialog_Header;
            EnablePrimaryButtonAsDefault = false;
            PrimaryButtonText = Resources.IDS_OK;
            SecondaryButtonText = Resources.IDS_Cancel;

            SelectWatermarkFileCommand = new DelegateCommand(SelectWatermarkFile);
        }

        public void Initialize(WatermarkInfo watermark)
        {
            // Fractions become whole percentages by truncation, so 0.25 becomes 25. The fields are
            // written directly, so the setters' preview redraws don't run four times before an
            // image is loaded.
            _scale = (int)(watermark.Scale * 100);
            _opacity = (int)(watermark.Opacity * 100);
            _xOffset = (int)(watermark.XOffset * 100);
            _yOffset = (int)(watermark.YOffset * 100);

            // Loads the image and draws a first preview with _projectThumbnailScale as it stands,
            // before GetProjectFrameAsync has fitted it.
            UpdateWatermarkImage(watermark.ImagePath);

            // Not awaited: Initialize returns while the thumbnail is produced, and the preview is
            // redrawn when it arrives.
            GetProjectFrameAsync();
        }

        private async Task GetProjectFrameAsync()
        {
            // Computed before the await, so _projectThumbnailScale is set on the calling thread
            // before the worker starts.
            var thumbnailSize = ScaleToFitPreview();

            await Task.Run(() =>
            {
                var projectThumbnail = _productionProjectProvider.ProjectThumbnail(thumbnailSize);
                // Freezing lets the bitmap made on the worker thread be read from the thread that
                // later draws the preview.
                projectThumbnail.Freeze();
                _projectThumbnail = projectThumbnail;
            });

            // Redraws with the real project frame in place of the blank bitmap.
            UpdateWatermarkPreview();
        }

        private Size ScaleToFitPreview()
        {
            var projectDimensions = _productionProjectProvider.ProjectDimensions();
            // A project that fits is used at full size, and the scale is left as it is.
            if (projectDimensions.Width <= PreviewWindowWidth && projectDimensions.Height <= PreviewWindowMaxHeight)
            {
                return projectDimensions;
            }

            var scaleForWidth = PreviewWindowWidth * 1f / projectDimensions.Width;
            var scaleForHeight = PreviewWindowMaxHeight * 1f / projectDimensions.Height;

            // The smaller factor satisfies both bounds. Example: 1920x1080 gives 400/1920 ≈ 0.208
            // and 400/1080 ≈ 0.370, so 0.208 is used and the thumbnail is 400x225.
            _projectThumbnailScale = Math.Min(scaleForWidth, scaleForHeight);

            return new Size(_projectThumbnailScale * projectDimensions.Width, _projectThumbnailScale * projectDimensions.Height);
        }

        public int Scale
        {
            get => _scale;
            set
            {
                // Each of the four percentage setters redraws the preview only when its value
                // changed.
                if (SetProperty(ref _scale, value))
                {
                    UpdateWatermarkPreview();
                }
            }
        }

        public int Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    UpdateWatermarkPreview();
                }
            }
        }

        public int XOffset
        {
            get => _xOffset;
            set
            {
                if (SetProperty(ref _xOffset, value))
                {
                    UpdateWatermarkPreview();
                }
            }
        }

        public int YOffset
        {
            get => _yOffset;
            set
            {
                if (SetProperty(ref _yOffset, value))
                {
                    UpdateWatermarkPreview();
                }
            }
        }

        public BitmapSource WatermarkImage
        {
            get => _watermarkImage;
            set
            {
                // HasValidWatermarkImage is derived from this field, so it is re-announced; a null
                // image after a failed load makes it false.
                var updated = SetProperty(ref _watermarkImage, value);
                if (updated)
                {
                    OnPropertyChanged(nameof(HasValidWatermarkImage));
                }
            }
        }

        public bool HasValidWatermarkImage => _watermarkImage != null;

        public BitmapSource WatermarkPreviewImage
        {
            get => _watermarkPreviewImage;
            set => SetProperty(ref _watermarkPreviewImage, value);
        }

        /// <summary>
        /// Set before a load is attempted, so it keeps the last chosen path even when loading
        /// failed; it also gives the file dialog its starting folder.
        /// </summary>
        public string WatermarkImagePath { get; set; }

        private void SelectWatermarkFile()
        {
            _openFileDialogWrapper.CreateFileDialog();
            // Starts the dialog in the folder of the current watermark path.
            _openFileDialogWrapper.SetInitialDirectory(new SystemWrapper.IO.PathWrap(), new SystemWrapper.IO.DirectoryWrap(), Path.GetDirectoryName(WatermarkImagePath));
            _openFileDialogWrapper.Title = Resources.IDS_Exporter_Watermark_OptionsDialog_SelectAWatermark;
            _openFileDialogWrapper.Filter = _supportedFileExtensionFilterBuilder.BuildImageFilterExtensions(UnsupportedWatermarkFileExtensions);

            var shouldSelectWatermarkFile = _openFileDialogWrapper.ShowDialog();
            // Cancelling leaves the current image and preview untouched.
            if (!shouldSelectWatermarkFile)
            {
                return;
            }

            UpdateWatermarkImage(_openFileDialogWrapper.FileName);
        }

        private void UpdateWatermarkImage(string watermarkImageFile)
        {
            WatermarkImagePath = watermarkImageFile;

            try
            {
                // The loader's bitmap is turned into a WPF image for binding and a GDI+ image for
                // drawing; the factory, the loader and the intermediate bitmap are disposed by the
                // using blocks.
                using (var imageLoaderFactory = new ImageLoaderFactory())
                using (var imageLoader = imageLoaderFactory.CreateImageLoader(watermarkImageFile, 0, 4096))
                {
                    imageLoader.Load(0.0d, 0, 0);
                    
                    using (var lumaImage = imageLoader.GetBitmap())
                    {
                        var wpfImage = BitmapHelper.ToBitmapSource(lumaImage);

                        // The previous GDI+ copy is disposed before it is replaced, so its
                        // resources are not kept alive.
                        _gdiWatermarkImage?.Dispose();
                        _gdiWatermarkImage = ImageConversionHelper.ImageSourceToGDI(wpfImage);

                        WatermarkImage = wpfImage;
                    }
                }
            }
            catch (Exception e)
            {
                // On failure the error is logged, a modal message is shown and the image is
                // cleared; the method returns without redrawing the preview.
                _errorLogger.LogError(e.Message);
                var errorMessage = string.Format(Resources.IDS_Exporter_Watermark_OptionsDialog_Error_LoadWatermark, "Camtasia Editor");
                _reusableDialogWrapper.ShowModal(errorMessage, MessageBoxContentImage.Error);
                WatermarkImage = null;

                return;
            }

            UpdateWatermarkPreview();
        }

        private void UpdateWatermarkPreview()
        {
            try
            {
                var projectDimensions = _productionProjectProvider.ProjectDimensions();
                var thumbnailSize = new Size(_projectThumbnailScale * projectDimensions.Width, _projectThumbnailScale * projectDimensions.Height);
                // When no thumbnail has arrived yet, a blank bitmap of the fitted size is drawn on
                // instead.
                var gdiProjectThumbnail = _projectThumbnail == null ? null : ImageConversionHelper.ImageSourceToGDI(_projectThumbnail);
                using (var watermarkPreviewImage = gdiProjectThumbnail ?? new Drawing.Bitmap((int)thumbnailSize.Width, (int)thumbnailSize.Height))
                using (var graphics = Drawing.Graphics.FromImage(watermarkPreviewImage))
                {
                    graphics.Clip = new Drawing.Region(new Drawing.Rectangle(0, 0, watermarkPreviewImage.Width, watermarkPreviewImage.Height));
                    Drawing.Imaging.ColorMatrix colorMatrix = new Drawing.Imaging.ColorMatrix();
                    // Matrix33 multiplies each pixel's alpha, so an opacity of 60 draws the
                    // watermark at 0.6 of its own alpha.
                    colorMatrix.Matrix33 = Opacity / 100f;
                    Drawing.Imaging.ImageAttributes attributes = new Drawing.Imaging.ImageAttributes();
                    attributes.SetColorMatrix(colorMatrix, Drawing.Imaging.ColorMatrixFlag.Default, Drawing.Imaging.ColorAdjustType.Bitmap);

                    if (_gdiWatermarkImage != null)
                    {
                        // The watermark is scaled by the thumbnail factor and then by the Scale
                        // percentage, so its size stays relative to the project.
                        var resizedWatermark = _gdiWatermarkImage.Width * _projectThumbnailScale * Scale / 100;
                        var resizedWatermarkHeight = _gdiWatermarkImage.Height * _projectThumbnailScale * Scale / 100;
                        // Offsets are percentages of the preview size marking the watermark's
                        // centre, so half its size is subtracted. Example: a 400x225 preview,
                        // offsets of 50, and a 200x100 watermark at factor 0.208 and 100 percent
                        // give about 41.7x20.8, placed at (179, 102).
                        var destRect = new System.Drawing.Rectangle((int)((watermarkPreviewImage.Width * XOffset / 100f) - 0.5 * resizedWatermark), (int)((watermarkPreviewImage.Height * YOffset / 100f) - 0.5 * resizedWatermarkHeight), (int)resizedWatermark, (int)resizedWatermarkHeight);

                        graphics.DrawImage(_gdiWatermarkImage, destRect, 0, 0, _gdiWatermarkImage.Width, _gdiWatermarkImage.Height, Drawing.GraphicsUnit.Pixel, attributes);
                    }

                    WatermarkPreviewImage = ImageConversionHelper.GdiPlusBitmapToWpfBitmap(watermarkPreviewImage);
                }
            }
            catch (Exception e)
            {
                // A failed redraw is reported, and the previously bound preview image stays in
                // place.
                _errorLogger.LogError(e.Message);
                var errorMessage = string.Format(Resources.IDS_Exporter_Watermark_OptionsDialog_Error_FailedWatermarkPreview, "Camtasia Editor");
                _reusableDialogWrapper.ShowModal(errorMessage, MessageBoxContentImage.Error);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the GDI+ watermark copy is released; the WPF bitmaps hold no disposable resources
        /// here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free managed resources
                _gdiWatermarkImage?.Dispose();
            }
        }
    }
}
