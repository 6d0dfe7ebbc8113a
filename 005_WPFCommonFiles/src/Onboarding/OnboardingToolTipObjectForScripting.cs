/*
 * Exposes a COM-visible ClosePopUp method that runs the close action given at construction; with a
 * null action the call does nothing.
 */
using System;
using System.Runtime.InteropServices;
using WPFSharedFiles;

namespace WPFCommonFiles.Onboarding;

[ClassInterface(ClassInterfaceType.AutoDual)]
[ComVisible(true)]
public class OnboardingToolTipObjectForScripting
{
	private readonly Action? _closePopupAction;

	public OnboardingToolTipObjectForScripting(Action? closePopupAction)
	{
		_closePopupAction = closePopupAction;
	}

	public void ClosePopUp()
	{
		_closePopupAction?.Invoke();
	}
}
