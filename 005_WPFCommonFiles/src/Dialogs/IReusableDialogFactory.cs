/*
 * Creates reusable dialog content by type and finds the open window hosting it.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Dialogs
{
	public interface IReusableDialogFactory
	{
		T Create<T>() where  T : ReusableDialogContent;
		Window GetWindow<T>() where  T : ReusableDialogContent;
	}
}
