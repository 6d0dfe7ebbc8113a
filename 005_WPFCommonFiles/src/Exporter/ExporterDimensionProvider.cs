using System;
using System.Windows;
using WPFCommonFiles.Production;

namespace WPFCommonFiles.Exporter
{
    public class ExporterDimensionProvider : IExporterDimensionProvider
    {
        private readonly IProductionProjectProvider _productionProjectProvider;

        public ExporterDimensionProvider(IProductionProjectProvider ProductionProjectProvider)
        {
            _productionProjectProvider = ProductionProjectProvider ?? throw new ArgumentNullException(nameof(ProductionProjectProvider));
        }

        /// <summary>
        /// Returns the project size as given, without rounding or capping.
        /// </summary>
        public Size GetProjectDimensions()
        {
            return _productionProjectProvider.ProjectDimensions();
        }

        /// <summary>
        /// Fits the project size inside 1920x1080 while keeping its aspect ratio, then rounds to
        /// whole pixels. For example, 3840x1600 becomes 1920x800. Smaller projects are never scaled
        /// up.
        /// </summary>
        public Size GetProjectDimensionsCapped1080p()
        {
            var projectDimensions = GetProjectDimensions();
            var capped1080P = new Size(1920, 1080);
            var cappedDimensions = ScaleToFit(projectDimensions, capped1080P);
            return Round(cappedDimensions);
        }

        // When the size of the original content is bigger than the maximum size, scale down while keeping the aspect 
        // ratio so that the final size will fit.
        private Size ScaleToFit(Size origSize, Size maxSize)
        {
            if (origSize.Width <= maxSize.Width && origSize.Height <= maxSize.Height)
            {
                return origSize;
            }
            else if (origSize.Width * maxSize.Height > origSize.Height * maxSize.Width)
            {
                // We make things less tall to keep the content within the maximum width
                return new Size(maxSize.Width, maxSize.Width * origSize.Height / origSize.Width);
            }
            else
            {
                // We make things narrower to keep the content within the maximum height
                return new Size(maxSize.Height * origSize.Width / origSize.Height, maxSize.Height);
            }
        }

        private Size Round(Size size)
        {
            return new Size(Math.Round(size.Width), Math.Round(size.Height));
        }
    }
}
