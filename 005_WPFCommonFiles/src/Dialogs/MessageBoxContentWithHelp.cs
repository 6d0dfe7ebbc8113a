/*
 * Message-box dialog body backed by a help-aware view model, built either from a help topic or
 * from a ready view model. Texts, buttons and image are set afterwards through
 * ConfigureMessageContent.
 */
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ViewModel;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;

namespace WPFCommonFiles.Dialogs;

public class MessageBoxContentWithHelp : MessageBoxContent
{
    private readonly MessageBoxWithHelpViewModel _messageBoxWithHelpViewModel;

    public MessageBoxContentWithHelp(IUrlLauncherGate urlGate, HelpTopics helpTopic)
    {
        // Called here because the base parameterless constructor this chains to does not.
        InitializeComponent();

        _messageBoxWithHelpViewModel = new MessageBoxWithHelpViewModel(urlGate, helpTopic);
        ViewModel = _messageBoxWithHelpViewModel;

    }

    public MessageBoxContentWithHelp(MessageBoxWithHelpViewModel viewModel)
    {
        InitializeComponent();

        _messageBoxWithHelpViewModel = viewModel;
        ViewModel = _messageBoxWithHelpViewModel;
    }

    public void ConfigureMessageContent(string header, string message, string primaryButtonText,
        string secondaryButtonText, MessageBoxContentImage messageImage)
    {
        // ConfigureContent takes message and image first and the header after them, unlike this
        // method.
        _messageBoxWithHelpViewModel.ConfigureContent(message, messageImage, header, primaryButtonText,
            secondaryButtonText);
    }

    public void ConfigureMessageContent(string header, string message, string primaryButtonText,
        string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage)
    {
        _messageBoxWithHelpViewModel.ConfigureContent(message, messageImage, header, primaryButtonText,
            secondaryButtonText, thirdButtonText);
    }
}
