/*
 * Builds dialog content through a caller-supplied delegate and finds the open dialogs that host
 * content of a given type.
 */
using System;
using System.Linq;
using System.Windows;
using WPFSharedFiles.Dialogs;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonFiles.Dialogs
{
	public delegate ReusableDialogContent ReusableDialogContentCreatorFunc(Type type);

	public class ReusableDialogFactory : IReusableDialogFactory
	{
		private readonly ReusableDialogContentCreatorFunc _dialogContentCreator;

		public ReusableDialogFactory(ReusableDialogContentCreatorFunc dialogContentCreator)
		{
			_dialogContentCreator = dialogContentCreator;
		}

		public T Create<T>() where T : ReusableDialogContent
		{
			// The delegate receives typeof(T), and its result is cast to T; a result of another
			// type throws InvalidCastException.
			return (T) _dialogContentCreator(typeof(T));
		}

		public Window GetWindow<T>() where  T : ReusableDialogContent
		{
			// For each open ReusableDialog, the first ReusableDialogContent in its visual tree is
			// tested against T. Returns null when no window matches.
			return Application.Current.Windows.OfType<ReusableDialog>().FirstOrDefault(s => s.FindChildInVisualTree<ReusableDialogContent>() as T != null);
		}
	}
}
