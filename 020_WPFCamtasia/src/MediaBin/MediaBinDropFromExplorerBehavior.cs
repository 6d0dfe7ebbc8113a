/*
 * A WPF behavior that lets files dragged in from the shell be imported into the media bin.
 * Attaching it hooks the host element's drop, enter, over and leave events, and the handlers share
 * a validity flag and a list of accepted file paths. On drop, three things must hold: a main
 * window view model can be resolved, the data carries file-drop paths, and the flag is set. The
 * list is then snapshotted and handed to the media importer as a drag-and-drop import.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;
using System.Collections.Generic;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.MediaBin
{
	internal partial class MediaBinDropFromExplorerBehavior : Behavior<FrameworkElement>
	{
		public static readonly DependencyProperty MediaImporterProperty = DependencyProperty.Register(
		  nameof(MediaImporter),
		  typeof(WPFCommonFiles.MediaBin.IMediaImporter),
		  typeof(MediaBinDropFromExplorerBehavior));


		/// <summary>
		/// Resolved lazily, first from the host's DataContext, then from the DataContext of the
		/// enclosing MainWindow. Once non-null it is cached, so later DataContext changes are not
		/// picked up.
		/// </summary>
		public WPFCamtasia.ViewModel.IMainWindowViewModel MainWindowVM
		{
			get
			{
				if (_MainWindowVM == null)
				{
					_MainWindowVM = AssociatedObject.DataContext as WPFCamtasia.ViewModel.IMainWindowViewModel;
				}

				if (_MainWindowVM == null)
				{
					_MainWindowVM = AssociatedObject.FindVisualAncestor<WPFCamtasia.MainWindow>()?.DataContext as WPFCamtasia.ViewModel.IMainWindowViewModel;
				}

				return _MainWindowVM;
			}
		}

		private bool _IsValidDragToMediaBin;
		private WPFCamtasia.ViewModel.IMainWindowViewModel _MainWindowVM;

		private List<string> _ValidMediaFiles = new();


		public WPFCommonFiles.MediaBin.IMediaImporter MediaImporter
		{
			get => (WPFCommonFiles.MediaBin.IMediaImporter)GetValue(MediaImporterProperty);
			set => SetValue(MediaImporterProperty, value);
		}

		public static readonly DependencyProperty PathHelperProperty = DependencyProperty.Register(
			  nameof(PathHelper),
			  typeof(WPFSharedFiles.Paths.IPathHelper),
			  typeof(MediaBinDropFromExplorerBehavior));

		public WPFSharedFiles.Paths.IPathHelper PathHelper
		{
			get => (WPFSharedFiles.Paths.IPathHelper)GetValue(PathHelperProperty);
			set => SetValue(PathHelperProperty, value);
		}


		protected override void OnAttached()
		{
			AssociatedObject.Drop += OnDrop;
			AssociatedObject.DragEnter += OnDragEnter;
			AssociatedObject.DragOver += OnDragOver;
			AssociatedObject.DragLeave += OnDragLeave;

		}

		private void OnDrop(object sender, DragEventArgs args)
		{
			if (MainWindowVM == null)
			{
				return;
			}


			if (!args.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;
			}
			// ToArray gives the importer its own array, unaffected by later Clear calls on the
			// shared list.
			string[] validMediaFiles = this._ValidMediaFiles.ToArray();
			if (this._IsValidDragToMediaBin)
			{
				MediaImporter.ImportFiles(validMediaFiles, InteropDependencies.Analytics.ImportOrigin.DragAndDrop, InteropDependencies.Analytics.ImportSource.Unknown);
				args.Handled = true;
			}
		}


		private void OnDragOver(object sender, DragEventArgs args)
		{
			if (_IsValidDragToMediaBin)
			{
				// Marking the event handled stops it bubbling further while a valid drag is over
				// the element.
				args.Handled = true;
			}
		}


		private void OnDragLeave(object sender, DragEventArgs args)
		{
			_ValidMediaFiles.Clear();
		}

		private bool CanImportFile(string filePath)
		{
			return MediaImporter.CanImportFile(filePath);
		}
	}
}
