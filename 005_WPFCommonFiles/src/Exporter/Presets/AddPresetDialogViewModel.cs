/*
 * View model for a dialog that asks the user to name a new exporter preset. The constructor sets
 * up the dialog and fills in a starting name that is unique among the display names of the
 * existing user presets, based on the export file type. OK is enabled only while the name is not
 * blank and the bound text box has no validation error; the text-changed command re-checks this.
 * Pressing OK trims the name and runs the checks against the presets service; the base handler
 * runs only if they pass.
 */
using Prism.Commands;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Exporter.Presets
{
	using Prism.Commands;
	using SharedManagedTypes;
	using System;
	using System.Linq;
	using System.Windows.Controls;
	using WPFCommonFiles.DataTypes;
	using WPFCommonFiles.Interfaces;
	using WPFElementsRes.Properties;
	using WPFSharedFiles.Dialogs;

	public class AddPresetDialogViewModel : ReusableDialogViewModel
	{
		#region Members
		#region Private

		/// <summary>
		/// The dialog's text box is held here so its WPF validation state can be read when deciding
		/// whether OK is enabled.
		/// </summary>
		private readonly TextBox _textBox;
		private readonly IReusableDialogWrapper _reusableDialogWrapper;
		private readonly IExporterPresetsService _exporterPresetsService;

		private string _newPresetName = string.Empty;
		#endregion
		#endregion

		#region Properties
		#region Public

		public DelegateCommand PresetNameTextChangedCommand { get; }

		public string NewPresetName
		{
			get => _newPresetName;
			set => SetProperty(ref _newPresetName, value);
		}
		#endregion
		#endregion

		#region Constructor/Destructor
		public AddPresetDialogViewModel(IExporterPresetsService exporterPresetsService, IReusableDialogWrapper reusableDialogWrapper, ExporterFileType fileType, TextBox textBox)
		{
			HeaderText = Resources.IDS_Exporter_Add_Preset_Dialog_Title;
			ShowWindowCloseButton = true;
			ShowCheckbox = false;
			ShowPrimaryActionButton = true;
			ShowSecondaryActionButton = true;
			PrimaryButtonText = Resources.IDS_OK;
			SecondaryButtonText = Resources.IDS_Cancel;

			_exporterPresetsService = exporterPresetsService ?? throw new ArgumentNullException(nameof(exporterPresetsService));
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
			_textBox = textBox ?? throw new ArgumentNullException(nameof(textBox));
			// Each text change asks the primary command to re-query PrimaryButtonCanClick, so the
			// OK button's enabled state follows each edit.
			PresetNameTextChangedCommand = new DelegateCommand(PrimaryButtonCommand.RaiseCanExecuteChanged);
            NewPresetName = UniqueNameFromCollectionGenerator.GetUniqueName(fileType.ToString(), _exporterPresetsService.UserPresets.Select(preset => preset.DisplayName));
        }
		#endregion

		#region Methods
		#region Protected

		protected override void PrimaryButtonHandler()
		{
			// Trimming first means the checks below see the stored name; for example "  Mine " is
			// checked and kept as "Mine".
			NewPresetName = NewPresetName.Trim();
			if (!ValidatePresetName())
			{
				return;
			}

			base.PrimaryButtonHandler();
		}
		#endregion

		#region Private

		/// <summary>
		/// A name that is too long fails at once with an error message. A name already on disk asks
		/// the user to replace it, and Cancel fails the check. Any failure returns early from
		/// PrimaryButtonHandler, so base.PrimaryButtonHandler does not run.
		/// </summary>
		private bool ValidatePresetName()
		{
			if (_exporterPresetsService.IsPresetFilepathTooLong(NewPresetName))
			{
				_reusableDialogWrapper.ShowModal(Resources.IDS_Exporter,
					Resources.IDS_Exporter_Preset_Error_Destination_Path_Too_Long_Message,
					MessageBoxContentImage.Error);

				return false;
			}

			if (_exporterPresetsService.DoesPresetExistOnDisk(NewPresetName))
			{
				if (!_reusableDialogWrapper.ShowModal(Resources.IDS_Exporter,
					Resources.IDS_Exporter_Preset_Overwrite_Preset,
					Resources.IDS_Replace,
					Resources.IDS_Cancel,
					MessageBoxContentImage.Warning))
				{
					return false;
				}
			}

			return true;
		}

		private bool IsTextBoxValid()
		{
			return !Validation.GetHasError(_textBox);
		}

		protected override bool PrimaryButtonCanClick()
		{
			// IsNullOrWhiteSpace blocks names made only of spaces, which trimming would turn into
			// an empty name.
			return !string.IsNullOrWhiteSpace(NewPresetName) && IsTextBoxValid();
        }
        #endregion
        #endregion
    }
}
