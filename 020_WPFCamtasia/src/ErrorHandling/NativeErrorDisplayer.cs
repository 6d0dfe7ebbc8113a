/*
 * Shows an error dialog with a fixed title and error icon through the reusable dialog wrapper, and
 * returns the wrapper's result. The two shorter overloads supply an Ok button and the index help
 * topic, then chain to the full overload.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using static WPFElementsRes.Properties.Resources;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;

namespace WPFCamtasia.ErrorHandling
{
    public class NativeErrorDisplayer : INativeErrorDisplayer
    {
        private readonly IReusableDialogWrapper _dialogWrapper;

        public NativeErrorDisplayer(IReusableDialogWrapper dialogWrapper)
        {
            _dialogWrapper = dialogWrapper ?? throw new ArgumentNullException("dialogWrapper");
        }

        public bool DisplayError(string message)
        {
            return DisplayError(message, DialogButtonTypes.Ok);
        }

        public bool DisplayError(string message, DialogButtonTypes buttonsToShow)
        {
            return DisplayError(message, buttonsToShow, HelpTopics.HELP_INDEX);
        }

        public bool DisplayError(string message, DialogButtonTypes buttonsToShow, HelpTopics helpTopic)
        {
            string windowTitle = IDS_Error;
            string firstButtonContent = string.Empty;
            string secondButtonContent = string.Empty;

            // Unlisted button types leave both labels empty, and Ok alone leaves the second label
            // empty.
            switch (buttonsToShow)
            {
                case DialogButtonTypes.Ok:
                    firstButtonContent = IDS_OK;
                    break;

                case DialogButtonTypes.OkCancel:
                    firstButtonContent = IDS_OK;
                    secondButtonContent = IDS_Cancel_No_Accelerator;
                    break;

                case DialogButtonTypes.YesNo:
                    firstButtonContent = IDS_Yes;
                    secondButtonContent = IDS_No;
                    break;
            }

            // The index topic stands for no specific help, so it uses the overload that takes no
            // topic, passing two nulls. Any other topic goes to the overload that takes it.
            if (helpTopic != HelpTopics.HELP_INDEX)
            {
                return _dialogWrapper.ShowModal(windowTitle, message, firstButtonContent, secondButtonContent, MessageBoxContentImage.Error, helpTopic);
            }

            return _dialogWrapper.ShowModal(windowTitle, message, firstButtonContent, secondButtonContent, MessageBoxContentImage.Error, null, null);
        }
    }
}
