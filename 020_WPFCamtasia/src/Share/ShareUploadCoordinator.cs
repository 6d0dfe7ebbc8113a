/*
 * Sends one produced file to an output plugin while a progress dialog shows upload progress. A
 * single cancellation token is shared by the plugin call, the dialog and the error path. The
 * plugin task's continuation handles failures and success, and it shows its dialogs through the
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Extensions;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Services;
using WPFElementsRes.Properties;
using InteropDependencies;
using InteropDependencies.Registry;
using Shared.Managed.Analytics.Helpers;
using WPFCamtasia.Services;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace WPFCamtasia.Share
{
    internal class ShareUploadCoordinator
    {
        private readonly IProgressDialogService _progressDialogService;
        private readonly IReusableDialogWrapper _reusableDialog;
        private readonly IDispatcherService _dispatcherService;

        public ShareUploadCoordinator(IProgressDialogService progressDialogService, IReusableDialogWrapper reusableDialog, IDispatcherService dispatcherService)
        {
            _progressDialogService = progressDialogService ?? throw new ArgumentNullException(nameof(progressDialogService));
            _reusableDialog = reusableDialog ?? throw new ArgumentNullException(nameof(reusableDialog));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
        }

        /// <summary>
        /// The return value reflects only whether the progress dialog was cancelled. Upload
        /// failures are reported through dialogs, not through this result.
        /// </summary>
        public bool OutputProductionToPlugin(ObsaDexOutput output, FileMetadata fileData)
        {
            // Shared by the plugin task, the progress dialog and ShowErrorDialog, so cancelling
            // from any of them affects all three.
            CancellationTokenSource tokenSource = new CancellationTokenSource();

            // Progress<int> captures the synchronization context of the thread that creates it,
            // and posts reports there.
            var uploadProgress = new Progress<int>();

            // ExecuteSynchronously runs the continuation on whichever thread completes the plugin
            // task, so any dialog it shows goes through the dispatcher.
            output.TryOutputAsync(new List<FileMetadata> { fileData }, new OutputListener(uploadProgress), tokenSource.Token)
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        // Only the message of the first inner exception is shown; a null exception
                        // or list yields a null message.
                        string uploadError = task.Exception?.InnerExceptions.FirstOrDefault()?.Message;
                        ShowErrorDialog(uploadError, tokenSource);
                    }

                    if (task.IsCompleted)
                    {
                        // Only the first result is inspected, matching the single file sent. A
                        // null result list ends the continuation without a dialog.
                        OutputResultInfo? outputResultInfo = task.Result?.First();

                        if (!outputResultInfo.HasValue)
                        {
                            return;
                        }

                        if (outputResultInfo.Value.Result == OutputResult.Failed)
                        {
                            ShowErrorDialog(outputResultInfo.Value.Message, tokenSource);
                            return;
                        }

                        if (outputResultInfo.Value.Result == OutputResult.WasSuccessful)
                        {
                            try
                            {
                                // If opening the destination throws, the catch shows the result
                                // message and output location instead.
                                outputResultInfo.Value.OpenOutputDestinationAction?.Invoke();
                            }
                            catch
                            {
                                _dispatcherService.Invoke(() => _reusableDialog.ShowModal(Resources.IDS_Produce_Video, outputResultInfo.Value.Message + Environment.NewLine + Environment.NewLine + outputResultInfo.Value.OutputLocation, MessageBoxImage.Information));
                            }
                        }
                    }
                }, TaskContinuationOptions.ExecuteSynchronously);

            // A false return from the dialog counts as cancellation, and it then cancels the
            // plugin's token.
            bool progressDialogWasCanceled = !_progressDialogService.ShowProgressDialog(Resources.IDS_Producing_Video, Resources.IDS_Uploading_Project, uploadProgress, tokenSource.Token);
            if (progressDialogWasCanceled)
            {
                tokenSource.Cancel();
                return false;
            }

            return true;
        }
        /// <summary>
        /// Shows at most one error per token. The first call cancels the token, so every later call
        /// returns early, and so do errors arriving after a user cancel.
        /// </summary>
        private void ShowErrorDialog(string uploadError, CancellationTokenSource cancellationTokenSource)
        {
            if (cancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            cancellationTokenSource.Cancel();

            _dispatcherService.Invoke(() => _reusableDialog.ShowModal(Resources.IDS_Produce_Video, string.Format(Resources.IDS_Plugin_Upload_Error, uploadError), MessageBoxImage.Error));
        }
    }
}
