/*
 * Adds the trial watermark to a project and forwards the watermark check to the dialog displayer.
 * AddTrialWatermarkToProject first saves the gate's watermark bitmap as a PNG in the output
 * directory. It then places that image on a new track at time zero, scaled and positioned against
 * the canvas. Any failure in either step surfaces as WatermarkFailedException.
 */
using InteropDependencies.Registration;
using NeverTranslateNS;
using System;
using System.IO;
using System.Windows;
using ObsaDex.Luma;
using WPFCommonFiles.Services;
using WPFSharedFiles;
using Media = ObsaDex.Luma.Media;

namespace WPFCommonFiles.Production;

public class TrialWatermarkService : ITrialWatermarkService
{
    public TrialWatermarkService(ITrialWatermarkGate trialWatermarkGate,
        ITrialWatermarkDialogDisplayer trialWatermarkDialogDisplayer,
        IBitmapService bitmapService, IUniqueNameCreator uniqueNameCreator)
    {
        _trialWatermarkGate = trialWatermarkGate ?? throw new ArgumentNullException(nameof(trialWatermarkGate));
        _trialWatermarkDialogDisplayer = trialWatermarkDialogDisplayer ?? throw new ArgumentNullException(nameof(trialWatermarkDialogDisplayer));
        _bitmapService = bitmapService ?? throw new ArgumentNullException(nameof(bitmapService));
        _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
    }

    public TrialWatermarkDlgResult CheckForTrialWatermark()
    {
        return _trialWatermarkDialogDisplayer.ShowDialog();
    }

    public void AddTrialWatermarkToProject(ProjectInternal project, string outputDirectory)
    {
        // The name starts as a new GUID with a .png extension inside outputDirectory, and the
        // unique-name creator then adjusts it so it does not match an existing file.
        var watermarkSaveFileName = _uniqueNameCreator.GetUniqueFileName(Path.Combine(outputDirectory, $"{Guid.NewGuid()}.png".NeverTranslate()));
        try
        {
            SaveWatermarkToFile(watermarkSaveFileName);
            AddWatermarkMediaToTimeline(project, watermarkSaveFileName);
        }
        catch (Exception e)
        {
            // Every exception from saving or placing the watermark is wrapped, with the original
            // kept as inner. A file saved before a timeline failure is not deleted here.
            throw new WatermarkFailedException("Failed to add trial watermark".NeverTranslate(), e);
        }
    }

    private void SaveWatermarkToFile(string watermarkSaveFilePath)
    {
        var watermarkBitmap = _trialWatermarkGate.GetWatermarkBitmap();
        // A null bitmap stops the operation before anything is written.
        if (watermarkBitmap == null)
        {
            throw new InvalidOperationException("Unable to get watermark bitmap from resources".NeverTranslate());
        }

        _bitmapService.SaveBitmapToFile(watermarkBitmap, watermarkSaveFilePath);
    }

    private void AddWatermarkMediaToTimeline(ProjectInternal project, string watermarkSaveFilePath)
    {
        var track = project.CreateNewTrack();
        var media = project.CreateMedia(watermarkSaveFilePath);
        // The watermark starts at time zero on its own new track, so it is not mixed with existing
        // media.
        track.AddMediaAtTime(0, media);

        var canvasSize = new Size(project.CanvasWidth, project.CanvasHeight);
        var mediaSize = new Size(media.Width, media.Height);
        var calculatedWatermarkSize = _trialWatermarkGate.CalcWatermarkSize(mediaSize, canvasSize);
        // The scale factors are the target size divided by the native size. For example, a
        // 400-by-100 image with a calculated size of 200-by-50 gets XScale 0.5 and YScale 0.5.
        media.XScale().SetValueAtTime(0, calculatedWatermarkSize.Width / media.Width);
        media.YScale().SetValueAtTime(0, calculatedWatermarkSize.Height / media.Height);

        media.XPosition().SetValueAtTime(0, 0);
        // The Y position is half the canvas height, less 3 percent of it, less half the watermark
        // height. For a 1080-high canvas and a 50-high watermark, that is 540 − 32.4 − 25 = 482.6.
        media.YPosition().SetValueAtTime(0, canvasSize.Height / 2d - canvasSize.Height * 0.03 - calculatedWatermarkSize.Height / 2d);

        var trackAttachmentDuration = project.Duration - media.Duration;
        // The argument is the negated difference between the durations. For a 600 project and 5 of
        // media, trackAttachmentDuration is 595 and TrimEnd receives −595.
        media.TrimEnd(0 - trackAttachmentDuration);
    }

    private readonly ITrialWatermarkGate _trialWatermarkGate;
    private readonly ITrialWatermarkDialogDisplayer _trialWatermarkDialogDisplayer;
    private readonly IBitmapService _bitmapService;
    private readonly IUniqueNameCreator _uniqueNameCreator;
}
