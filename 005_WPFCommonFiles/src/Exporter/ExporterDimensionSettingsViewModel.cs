/*
 * View model for choosing an output size from fixed-ratio presets, popular presets, the project's
 * own size or a custom size, recording the choice in one ExporterDimensionData. Every selection
 * method sets DimensionString as the label, writes the width and height through
 * UpdateWidthAndHeight where needed, and sets the IsCustomDimension and UseProjectDimension pair
 * so the mode can be read back later. Initialize starts from the project size with aspect-ratio
 * locking on. LoadFrom replays saved data through the same selection methods, so labels and flags
 * are rebuilt rather than copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NeverTranslateNS;
using Prism.Commands;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class ExporterDimensionSettingsViewModel : ExporterSettingsViewModel
    {
        private readonly IExporterDimensionProvider _exporterDimensionProvider;
        private string _dimensionString;

        /// <summary>
        /// All three presets are 16:9 (1280x720, 1920x1080, 3840x2160).
        /// </summary>
        public List<ExporterDimensionItem> FixedRatioDimensions
        {
            get;
        }

        /// <summary>
        /// Non-landscape presets: 9:16 (1080x1920), 4:5 (1080x1350) and 1:1 (1080x1080).
        /// </summary>
        public List<ExporterDimensionItem> PopularDimensions
        {
            get;
        }

        /// <summary>
        /// The command parameter is the chosen preset item.
        /// </summary>
        public DelegateCommand<ExporterDimensionItem> UpdateDimensionCommand
        {
            get;
        }

        public DelegateCommand CurrentDimensionCommand
        {
            get;
        }

        public DelegateCommand CustomDimensionCommand
        {
            get;
        }

        /// <summary>
        /// Created once in the constructor and never replaced; SettingsData returns this same
        /// object, so whatever the commands change is what callers read.
        /// </summary>
        public ExporterDimensionData DimensionData
        {
            get;
        }

        public string DimensionString
        {
            get
            {
                return _dimensionString;
            }
            set
            {
                SetProperty(ref _dimensionString, value);
            }
        }

        public override ExporterSettingsData SettingsData
        {
            get
            {
                return DimensionData;
            }
        }

        public ExporterDimensionSettingsViewModel(IExporterDimensionProvider exporterDimensionProvider)
        {
            DimensionData = new ExporterDimensionData();
            FixedRatioDimensions = new List<ExporterDimensionItem>
			{
				new ExporterDimensionItem
				{
					DisplayName = NeverTranslateClass.NeverTranslate("720p HD"),
					Width = 1280,
					Height = 720
				},
				new ExporterDimensionItem
				{
					DisplayName = NeverTranslateClass.NeverTranslate("1080p HD"),
					Width = 1920,
					Height = 1080
				},
				new ExporterDimensionItem
				{
					DisplayName = NeverTranslateClass.NeverTranslate("2160p 4K"),
					Width = 3840,
					Height = 2160
				}
			};
            PopularDimensions = new List<ExporterDimensionItem>
			{
				new ExporterDimensionItem
				{
					DisplayName = Resources.IDS_Exporter_Dialog_Dimensions_Vertical,
					Width = 1080,
					Height = 1920
				},
				new ExporterDimensionItem
				{
					DisplayName = Resources.IDS_Exporter_Dialog_Dimensions_Portrait,
					Width = 1080,
					Height = 1350
				},
				new ExporterDimensionItem
				{
					DisplayName = Resources.IDS_Exporter_Dialog_Dimensions_Square,
					Width = 1080,
					Height = 1080
				}
			};
            _exporterDimensionProvider = (exporterDimensionProvider ?? throw new ArgumentNullException(nameof(exporterDimensionProvider)));
            Title = Resources.IDS_Exporter_Dialog_Tab_Header_Dimensions;
            UpdateDimensionCommand = new DelegateCommand<ExporterDimensionItem>(UpdateDimension);
            CurrentDimensionCommand = new DelegateCommand(SelectCurrentDimension);
            CustomDimensionCommand = new DelegateCommand(SelectCustomDimension);
        }

        /// <summary>
        /// Switches to custom mode without changing width or height, so the previous size stays as
        /// the starting point; LoadFrom sets the saved numbers afterwards.
        /// </summary>
        private void SelectCustomDimension()
        {
            DimensionString = Resources.IDS_Exporter_Dialog_Dimensions_Custom;
            ExporterDimensionData dimensionData = DimensionData;
            dimensionData.IsCustomDimension = true;
            dimensionData.UseProjectDimension = false;
        }

        /// <summary>
        /// Uses the live project size rather than any stored numbers; both flags are set after the
        /// size update.
        /// </summary>
        private void SelectCurrentDimension()
        {
            DimensionString = Resources.IDS_Exporter_Dialog_Dimensions_Current;
            var projectDimensions = _exporterDimensionProvider.GetProjectDimensions();
            // The casts truncate, e.g. 1365.7 becomes 1365.
            var width = (int)projectDimensions.Width;
            var height = (int)projectDimensions.Height;
            if (DimensionData.EnforceEvenNumberedDimensions)
            {
                // Rounds each side down to an even number, e.g. 1365x767 becomes 1364x766.
                width = (int)(Math.Floor(width / 2.0) * 2.0);
                height = (int)(Math.Floor(height / 2.0) * 2.0);
            }
            DimensionData.UpdateWidthAndHeight(width, height);
            ExporterDimensionData dimensionData = DimensionData;
            dimensionData.IsCustomDimension = false;
            dimensionData.UseProjectDimension = true;
        }

        /// <summary>
        /// Clearing both flags marks preset mode, which LoadFrom recognises by matching the saved
        /// width and height against the preset lists. A null command parameter throws at the first
        /// line.
        /// </summary>
        private void UpdateDimension(ExporterDimensionItem dimension)
        {
            DimensionString = dimension.DisplayName;
            DimensionData.UpdateWidthAndHeight(dimension.Width, dimension.Height);
            ExporterDimensionData dimensionData = DimensionData;
            dimensionData.IsCustomDimension = false;
            dimensionData.UseProjectDimension = false;
        }

        public override void Initialize()
        {
            SelectCurrentDimension();
            DimensionData.KeepAspectRatio = true;
        }

        /// <summary>
        /// Only stores the four limits; the current width and height are not changed here.
        /// </summary>
        public void UpdateDimensionsLimits(double minWidth, double maxWidth, double minHeight, double maxHeight)
        {
            DimensionData.MinWidthDimension = minWidth;
            DimensionData.MaxWidthDimension = maxWidth;
            DimensionData.MinHeightDimension = minHeight;
            DimensionData.MaxHeightDimension = maxHeight;
        }

        /// <summary>
        /// Restores a saved choice by mode, and UseProjectDimension is tested before
        /// IsCustomDimension. KeepAspectRatio is copied first, before any size update runs.
        /// </summary>
        public void LoadFrom(ExporterDimensionData dimensionData)
        {
            DimensionData.KeepAspectRatio = dimensionData.KeepAspectRatio;
            if (dimensionData.UseProjectDimension)
            {
                SelectCurrentDimension();
            }
            else if (dimensionData.IsCustomDimension)
            {
                SelectCustomDimension();
                // Needed because SelectCustomDimension leaves the old width and height in place.
                DimensionData.UpdateWidthAndHeight(dimensionData.Width, dimensionData.Height);
            }
            else
            {
                // Searches the fixed-ratio presets first and takes the first match; e.g. a saved
                // 1080x1080 finds Square and gets its label back.
                var currentTabDimension = FixedRatioDimensions.Concat(PopularDimensions).ToList().Find(f => f.Width == dimensionData.Width && f.Height == dimensionData.Height);
                if (currentTabDimension != null)
                {
                    UpdateDimension(currentTabDimension);
                }
                else
                {
                    // A saved size that matches no preset is shown as a custom size with its saved
                    // numbers.
                    SelectCustomDimension();
                    DimensionData.UpdateWidthAndHeight(dimensionData.Width, dimensionData.Height);
                }
            }
        }
    }
}
