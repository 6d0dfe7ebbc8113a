/*
 * A window that uses the main window's view model as its data context and, whenever it loses
 * activation, asks popups to close if necessary.
 */
using System;
using System.Windows;
using WPFCamtasia.ViewModel;
using WPFCommonControls.AttachedBehaviors;

namespace WPFCamtasia.UI
{
	public partial class UndockedCanvasWindow : Window
	{
		public UndockedCanvasWindow(MainWindowViewModel vm)
		{
			Deactivated += OnDeactivated;
			DataContext = vm;
			InitializeComponent();
		}

		private void OnDeactivated(object sender, EventArgs e)
		{
			PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(true);
		}
	}
}
