/*
 * Updater state view model whose only member is a fixed status string passed through
 * NeverTranslate.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Updater
{
	public class CheckingForUpdateState : UpdaterStateViewModelBase
	{
		public string Text => NeverTranslateClass.NeverTranslate("Checking for updates...");
	}
}
