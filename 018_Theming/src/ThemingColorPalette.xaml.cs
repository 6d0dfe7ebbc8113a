/*
 * Hosts a color palette view bound to its view model. The color selector command is passed
 * straight through to the view model, so getting or setting it reads or replaces the view model's
 * command.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Theming.ViewModels;
using WPFCommonControls.Interfaces;

namespace Theming
{
	/// <summary>
	/// Interaction logic for ThemingColorPalette.xaml
	/// </summary>
	public partial class ThemingColorPalette : UserControl, IColorSelector
	{
		public ThemingColorPalette(ThemingColorPaletteViewModel vm)
		{
			InitializeComponent();
			DataContext = vm;
			_viewModel = vm;
		}

		private readonly ThemingColorPaletteViewModel _viewModel;
		
		public ICommand SelectColorCommand { get => _viewModel.SelectColorCommand; set => _viewModel.SelectColorCommand = value; }
	}
}
