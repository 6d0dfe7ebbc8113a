using System.Globalization;
using System.Windows;

namespace CSBA.Interfaces
{
    /// <summary>
    /// Defines the contract for the camtasiainstall WPF UI service implementation that operates on top of a Window.
    /// </summary>
    public interface IBootstrapperViewService
    {
        /// <summary>
        /// Sets the dialog view for the bootstrapper.
        /// </summary>
        /// <param name="window"></param>
        void SetView(Window window);

        /// <summary>
        /// Closes the view service.
        /// </summary>
        /// <param name="dialogResult">The result to close the view with.</param>
        void CloseView(bool dialogResult);

        /// <summary>
        /// Shows the view service as a modal dialog.
        /// </summary>
        /// <returns>Whether or not the result was a success.</returns>
        bool? ShowViewAsDialog();

        /// <summary>
        /// Sets the view's culture.
        /// </summary>
        /// <param name="cultureInfo"></param>
        void ChangeCulture(CultureInfo cultureInfo);
    }
}
