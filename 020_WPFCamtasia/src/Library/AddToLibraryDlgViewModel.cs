/*
 * Builds the state for the add-to-library dialog: a list of library choices with one preselected,
 * an optional asset name field and a size option. GetChoice packages the user's answer. Collision
 * names are the non-folder item names in the selected library, so they are rebuilt on every
 * library change. After a rebuild, the bound text box's text is pushed through its binding again.
 * The OK button is enabled only when the name field is hidden, or when it holds a non-empty name
 * and the text box reports no validation error.
 */
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using Prism.Commands;
using WPFCommonFiles.Library;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Library
{
	internal class AddToLibraryDlgViewModel : ReusableDialogViewModel
	{
		private readonly TextBox _textBox;
		private LibraryChoice _selectedLibraryChoice;
		private string _AssetName;
		private bool _ShowNameField;
		private bool _shouldUseCanvasSize;

		public bool ShouldShowSizeRadioButtons { get; } = true;
		public DelegateCommand AssetNameTextChangedCommand { get; }
		public List<LibraryChoice> LibraryChoices { get; } = new List<LibraryChoice>();
		public List<string> CollisionNames { get; } = new List<string>();
		/// <summary>
		/// Choices must be populated before collision names, because collision names are read from
		/// SelectedLibraryChoice. That choice is set only when selectedLibraryViewModel is one of
		/// userLibraryViewModels.
		/// </summary>
		public AddToLibraryDlgViewModel(IEnumerable<AssetViewModel> userLibraryViewModels, AssetViewModel selectedLibraryViewModel, TextBox textBox, string initialAssetName, bool showSizeButtons)
		{
			HeaderText = Resources.IDS_Add_To_Library_Dlg_HeaderText;
			ShowWindowCloseButton = true;
			ShowCheckbox = false;
			ShowPrimaryActionButton = true;
			ShowSecondaryActionButton = true;
			ShouldUseCanvasSize = true;
			PrimaryButtonText = Resources.IDS_OK;
			SecondaryButtonText = Resources.IDS_Cancel;

			PopulateLibraryChoices(userLibraryViewModels, selectedLibraryViewModel);
			PopulateCollisionNames();

			_textBox = textBox;
			// Running this command only re-queries PrimaryButtonCanClick.
			AssetNameTextChangedCommand = new DelegateCommand(PrimaryButtonCommand.RaiseCanExecuteChanged);

			// A null initial name hides the name field. The size radio buttons need both
			// showSizeButtons and a visible name field. ShowNameField is set before AssetName, so
			// the re-query that AssetName's setter raises already sees the final visibility.
			ShowNameField = initialAssetName != null;
			ShouldShowSizeRadioButtons = showSizeButtons && ShowNameField;
			AssetName = initialAssetName;
		}

		public LibraryChoice GetChoice()
		{
			// A null DialogResult maps to false. The name is trimmed, so "  Intro " becomes
			// "Intro", and a null name stays null.
			return new LibraryChoice{
				Result = DialogResult.GetValueOrDefault(),
				LibraryVM = SelectedLibraryChoice.LibraryVM,
				Name = AssetName?.Trim(),
				ShouldUseCanvasSize = ShouldUseCanvasSize
			};
		}

		private void PopulateLibraryChoices(IEnumerable<AssetViewModel> userLibraryViewModels, AssetViewModel selectedLibraryViewModel)
		{
			foreach (var libraryVM in userLibraryViewModels)
			{
				var libraryChoice = new LibraryChoice {
					StringVal = libraryVM.ItemName,
					LibraryVM = libraryVM,
				};
				LibraryChoices.Add(libraryChoice);
				if(libraryChoice.LibraryVM == selectedLibraryViewModel)
				{
					SelectedLibraryChoice = libraryChoice;
				}
			}
		}

		private void PopulateCollisionNames()
		{
			CollisionNames.Clear();
			foreach(var asset in SelectedLibraryChoice.LibraryVM.Children)
			{
				if(!asset.IsFolder)
				{
					CollisionNames.Add(asset.ItemName);
				}
			}
		}

		#region Properties bound to view

		public LibraryChoice SelectedLibraryChoice
		{
			get{ return _selectedLibraryChoice; }
			set{
				SetProperty(ref _selectedLibraryChoice, value);
				// During the constructor's PopulateLibraryChoices, ShowNameField is still false
				// and _textBox is unset, so this branch is skipped there.
				if(ShowNameField)
				{
					PopulateCollisionNames();
					_textBox?.GetBindingExpression(TextBox.TextProperty).UpdateSource();
				}
			}
		}

		public string AssetName
		{
			get { return _AssetName; }
			set {
				SetProperty(ref _AssetName, value);
				PrimaryButtonCommand.RaiseCanExecuteChanged();
			}
		}

		public bool ShowNameField
		{
			get{ return _ShowNameField; }
			set {
				SetProperty(ref _ShowNameField, value);
				PrimaryButtonCommand.RaiseCanExecuteChanged();
			}
		}

		protected override bool PrimaryButtonCanClick()
		{
			if(!ShowNameField)
			{
				return true;
			}

			return !string.IsNullOrEmpty(AssetName) && IsTextBoxValid();
		}

		private bool IsTextBoxValid()
		{
			if(_textBox == null)
			{
				return true;
			}
			return !Validation.GetHasError(_textBox);
		}

		public bool ShouldUseCanvasSize
		{
			get{ return _shouldUseCanvasSize; }
			set{ SetProperty(ref _shouldUseCanvasSize, value); }
		}
		#endregion

	}
}
