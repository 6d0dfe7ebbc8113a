using InteropDependencies.ExternalWebAccess;

namespace WPFCommonFiles.ViewModel
{
    /// <summary>
    /// A message box with a help button that opens the online help page of its topic.
    /// </summary>
    public class MessageBoxWithHelpViewModel : MessageBoxViewModel
    {
        private readonly IUrlLauncherGate _urlGate;
        private readonly HelpTopics _helpTopic;

        public MessageBoxWithHelpViewModel(IUrlLauncherGate urlGate, HelpTopics helpTopic)
            : base(urlGate)
        {
            _urlGate = urlGate;
            _helpTopic = helpTopic;
            ShowHelpButton = true;
        }

        protected override void ShowHelp()
        {
            _urlGate.LaunchOnlineHelp(_helpTopic);
        }
    }
}
