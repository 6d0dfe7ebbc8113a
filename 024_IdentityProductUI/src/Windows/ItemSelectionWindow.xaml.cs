/*
 * A selection window lets the user pick one entry from a list box, stores that entry's Name in
 * SelectedItem, and closes through two routed commands. Cancel clears the selection. Continue
 * keeps it. When the window is shown through ShowModal, each command sets DialogResult, so
 * ShowModal returns true only when Continue runs with a non-empty name. Escape and a double-click
 * feed into these same commands, and Need Help is passed to the view model.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls;

using ObsaDex.Win32;

using WPFCommonViewModel.ViewModel;

using NeverTranslateNS;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Windows
{
	public partial class ItemSelectionWindow : Window, ISelection
	{
		private IntPtr _parentHwnd;
		private bool _isModal;

		public ItemSelectionWindow()
		{
			InitializeComponent();
		}

		#region Public Properties

		public IntPtr ParentHwnd
		{
			get { return _parentHwnd; }
			set
			{
				_parentHwnd = value;

				// The owner is set only when the handle names an existing window, but the field
				// keeps the value either way.
				if (User32.IsWindow(_parentHwnd))
				{
					new WindowInteropHelper(this).Owner = _parentHwnd;
				}
			}
		}

		public ViewModelBase ViewModel
		{
			get { return (ViewModelBase)DataContext; }
			set { DataContext = value; }
		}

		public Outcome ModalResult { get; set; }

		#endregion // Public Properties

		#region IWindow

		public bool ShowModal()
		{
			// This must be set before ShowDialog so the command handlers know they may assign
			// DialogResult, which WPF rejects on a window that was not shown as a dialog.
			_isModal = true;
			return ShowDialog() == true;
		}

		public void ShowModeless()
		{
			Show();
		}

		public void Shutdown()
		{
			Close();
		}

		public void InvokeOnMainThread(Action action)
		{
			Dispatcher.BeginInvoke(action);
		}

		#endregion // IWindow

		#region ISelection

		public string SelectedItem { get; set; }

		#endregion // ISelection

		#region Mouse Events

		private void OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton == MouseButton.Left)
			{
				DragMove();
			}
		}

		#endregion // Mouse Events

		#region Key presses

		private void Window_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Make the "ESC" key cause the window to close.
			if (e.Key == Key.Escape)
			{
				ItemSelectionWindowCommands.CancelCommand.Execute(null);
			}
		}

		#endregion // Key presses

		#region Selection Changed

		private void ListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only a change that adds exactly one entry updates the selection; a cleared list
			// leaves the previous name in place.
			if (e.AddedItems.Count == 1)
			{
				SelectedItem = ((Item)e.AddedItems[0]).Name;
			}
		}

		#endregion // Selection Changed

		#region Commands

		private void CanAlwaysExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
			e.Handled = true;
		}

		private void CancelCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			SelectedItem = string.Empty;
			if (_isModal)
			{
				DialogResult = false;
			}
			Close();
		}

		private void ContinueCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			if (_isModal)
			{
				// For example, a null or empty SelectedItem makes ShowModal return false even
				// though Continue was chosen.
				DialogResult = !string.IsNullOrEmpty(SelectedItem);
			}
			Close();
		}

		#endregion // Commands

		#region ListBox Item Double Click

		private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if ((sender as ListBoxItem)?.Content is not Item item)
			{
				return;
			}

			SelectedItem = item.Name;

			// The name is stored before Continue runs, so the modal result reflects the
			// double-clicked entry.
			ItemSelectionWindowCommands.ContinueCommand.Execute(null);
		}

		#endregion // ListBox Item Double Click

		#region Need Help Command Execute

		private void NeedHelpCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			((ItemSelectionViewModel)ViewModel).NeedHelpCommand.Execute(this);
		}

		#endregion // Need Help Command Execute

		#region Events

		/// <summary>
		/// Forwards handlers attached through the interface to the window's own Closed event.
		/// </summary>
		event EventHandler IWindow.Closed
		{
			add => Closed += value;
			remove => Closed -= value;
		}

		#endregion // Events
	}
}
