/*
 * Adds the stored watermark to a project when IncludeWatermark is set. The image is placed on a
 * new track from time zero, trimmed to the project's duration, then scaled, faded and positioned
 * by key values at time zero. Any failure is rethrown as WatermarkFailedException, which carries
 * the original exception.
 */
using System;
using ObsaDex.Luma;
using WPFCommonFiles.Production;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonFiles.Exporter.Watermark
{
    public class WatermarkService : IWatermarkService
    {
        public WatermarkInfo Watermark { get; set; }

        public WatermarkService(WatermarkInfo watermark)
        {
            Watermark = watermark ?? throw new ArgumentNullException(nameof(watermark));
        }

        /// <summary>
        /// Adds a serialized watermark to the supplied Camtasia project
        /// </summary>
        /// <param name="project"></param>
        public void AddWatermarkToProject(ProjectInternal project)
        {
            if (!Watermark.IncludeWatermark)
            {
                return;
            }

            try
            {
                var overlayTrack = project.CreateNewTrack();
                var watermarkMedia = project.CreateMedia(Watermark.ImagePath);

                overlayTrack.AddMediaAtTime(0, watermarkMedia);

                //extend, or shorten to fit the active duration of the project
                long activeMediaDuration = project.Duration - watermarkMedia.Duration;
                // The amount passed is media duration minus project duration: a 4000-long image in
                // a 10000-long project gives -6000, and a longer image gives a positive amount.
                watermarkMedia.TrimEnd(0 - activeMediaDuration);

                // Scale and opacity are applied as the fractions themselves, the same values the
                // dialog shows multiplied by 100.
                watermarkMedia.XScale().SetValueAtTime(0, Watermark.Scale);
                watermarkMedia.YScale().SetValueAtTime(0, Watermark.Scale);

                watermarkMedia.Opacity().SetValueAtTime(0, Watermark.Opacity);
                // Offsets are fractions of the canvas from its top-left, turned into positions
                // about the centre with Y flipped: XOffset 0.75 on a 1920 canvas gives 480, and
                // YOffset 0.25 on a 1080 canvas gives 270.
                watermarkMedia.XPosition().SetValueAtTime(0, (Watermark.XOffset - 0.5) * project.CanvasWidth);
                watermarkMedia.YPosition().SetValueAtTime(0, (0.5 - Watermark.YOffset) * project.CanvasHeight);
            }
            catch (Exception e)
            {
                throw new WatermarkFailedException(NeverTranslate(@"Failed to add user watermark"), e);
            }
        }
    }
}
