/*
 * Maps each WindowType to a newly built window, one new object per call, and throws
 * ArgumentException naming the type parameter for any other value.
 */
using System;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Windows;

namespace Identity.Product.UI;


public class WindowFactory : IWindowFactory
{
    /// <summary>
    /// Being virtual, a subclass can return other IWindow implementations.
    /// </summary>
    public virtual IWindow GetWindow(WindowType type)
    {
        switch (type)
        {
            case WindowType.Account: return new AccountWindow();
            case WindowType.Identity: return new IdentityWindow();
            case WindowType.Selection: return new ItemSelectionWindow();
            default: throw new ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Unknown WindowType"), nameof(type));
        }
    }
}
