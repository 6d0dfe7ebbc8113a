using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace WPFCommonFiles.Wrappers
{
    /// <summary>
    /// Exclude because this legacy code is not going to be touched at this time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class FocusManagerWrapper : IFocusManager
    {
        /// <summary>
        /// Returns the nearest ancestor marked as a focus scope, which is the element whose logical
        /// focus SetFocusedElement changes.
        /// </summary>
        public DependencyObject GetFocusScope(DependencyObject element)
        {
            return FocusManager.GetFocusScope(element);
        }

        /// <summary>
        /// Sets logical focus within the given scope; keyboard focus moves only if that scope is
        /// active.
        /// </summary>
        public void SetFocusedElement(DependencyObject element, IInputElement inputElement)
        {
            FocusManager.SetFocusedElement(element, inputElement);
        }
    }
}
