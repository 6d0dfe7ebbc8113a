namespace Theming
{
    using System.Windows.Input;

    /// <summary>
    /// An interface that can display a <see cref="IThemeManagerOwner"/>.
    /// </summary>
    public interface IThemeManagerDisplayer
    {
        /// <summary>
        /// A command that displays the Theme Manager Window.
        /// </summary>
        ICommand DisplayThemeManagerCommand { get; }
    }
}
