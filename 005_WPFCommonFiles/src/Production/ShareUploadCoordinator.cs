/*
 * Sends one file to an output plugin with a progress worker, then reports the plugin's outcome to
 * the user. OutputProductionToPlugin creates a worker and queues one work item that calls the
 * plugin's TryOutputAsync. The worker's failed, canceled and succeeded events each overwrite a
 * shared local result. HandlePluginUploadResult takes that result and shows an error or cancel
 * dialog, or opens the output destination. The error and cancel dialogs also offer a button that
 * locates the exported file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedManagedTypes.IOHelpers;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Production;

public class ShareUploadCoordinator : IShareUploadCoordinator
{
    public ShareUploadCoordinator(IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory, IReusableDialogWrapper reusableDialogWrapper, IFileLocator fileLocator)
    {
        _progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ?? throw new ArgumentNullException(nameof(progressAsynchronousWorkerFactory));
        _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        _fileLocator = fileLocator ?? throw new ArgumentNullException(nameof(fileLocator));
    }

    public OutputResultInfo OutputProductionToPlugin(ObsaDexOutput output, FileMetadata fileData)
    {
        var worker = _progressAsynchronousWorkerFactory.Create();
        // The integer progress from the plugin is divided by 100.0 before it goes to the worker,
        // so a report of 45 becomes 0.45.
        var progress = new System.Progress<int>(progressAmt => { worker.Progress.Report(progressAmt / 100.0); });
        var result = new OutputResultInfo();
        var outputResult = new OutputResultInfo();
        // The three handlers write to the captured outputResult variable, and whichever fires
        // assigns the method's return value. A failure keeps only the exception's message.
        worker.WorkFailed += (_, args) => outputResult = new OutputResultInfo { Result = OutputResult.Error, Message = args.Exception.Message };
        worker.WorkCanceled += (_, _) => outputResult = new OutputResultInfo { Result = OutputResult.Canceled };
        // This reads the captured result variable when the event fires, not when it is subscribed,
        // so it sees the value the work item stored from TryOutputAsync.
        worker.WorkSucceeded += (_, _) => outputResult = result;
        worker.AddWork(async () => {
            // The single file is wrapped in a one-element list, and the worker's cancellation
            // token is passed so that a cancel reaches the plugin.
            var outputTask = await output.TryOutputAsync(new List<FileMetadata> { fileData }, new OutputListener(progress), worker.CancellationToken);
            result = outputTask;
        }, Resources.IDS_Uploading_Project);
        worker.DoWorkAsync(Resources.IDS_Exporting_Project, true, true, false);
        // The return value is whatever the event handlers have assigned by the time DoWorkAsync
        // returns. If none has run, it is the empty OutputResultInfo created above.
        return outputResult;
    }

    public void HandlePluginUploadResult(OutputResultInfo outputResult, string pluginName, string filePath)
    {
        // A Result value other than these three cases falls through without any dialog or action.
        switch (outputResult.Result)
        {
            case OutputResult.Error:
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporting_Project,
                    string.Format(Resources.IDS_Plugin_Upload_Error, pluginName, outputResult.Message),
                    Resources.IDS_Close,
                    Resources.IDS_Exporter_Open_File_Location,
                    MessageBoxContentImage.Error, secondaryButtonHandler: () => { _fileLocator.LocateFile(filePath); });
                break;
            case OutputResult.Canceled:
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporting_Project,
                    Resources.IDS_Plugin_Upload_Canceled, Resources.IDS_Close,
                    Resources.IDS_Exporter_Open_File_Location, MessageBoxContentImage.Information,
                    secondaryButtonHandler: () => { _fileLocator.LocateFile(filePath); });
                break;
            case OutputResult.Success:
                try
                {
                    // On success the optional destination action is invoked. If the action is
                    // null, nothing happens, and if it throws, the catch below shows an
                    // informational dialog instead of propagating.
                    outputResult.OpenOutputDestinationAction?.Invoke();
                }
                catch
                {
                    // The first output location goes into the message, or an empty string when the
                    // plugin reported none.
                    var outputLocation = outputResult.OutputLocations.Any() ? outputResult.OutputLocations.First() : string.Empty;
                    _reusableDialogWrapper.ShowModal(Resources.IDS_Exporting_Project,
                        string.Format(Resources.IDS_Plugin_Start_WebPage_Error, "Camtasia Editor", outputLocation),
                        Resources.IDS_Close,
                        MessageBoxContentImage.Information);
                }
                break;
        }
    }

    private readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly IFileLocator _fileLocator;
}
