/*
 * Closes an IdentityWindow after recording its dialog outcome and clearing its data context.
 */
using Identity.Product.UI.Windows;

namespace Identity.Product.Services.Impl {
	internal static class AcctCntrllrExtensionMethods {
		public static void Close (this IdentityWindow wnd, IdentityWindow.DialogOutcomeEnum outcome) {
			wnd.DialogOutcome= outcome;
			wnd.DataContext= null;
			wnd.Close();
		}
	}
}
