using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.OnboardingToolTips;

/// <summary>
/// Interaction logic for OnboardingToolTipsButton.xaml
/// </summary>
public partial class OnboardingToolTipsButton : ToggleButton
{
	/// <summary>
	/// Plain toggle button whose look and behavior come from its XAML.
	/// </summary>
	public OnboardingToolTipsButton()
	{
		InitializeComponent();
	}
}
