namespace WPFCamtasia.Project
{
  using System;
  using System.Windows.Input;

  /// <summary>
  /// Used to show and provide relevant methods for templates in the Add/Select page of the Project Setup Screen.
  /// </summary>
  public interface IOpenTemplateViewModel
  {
    /// <summary>
    /// Command to notify subscriber about a template being chosen.
    /// </summary>
    ICommand OpenTemplateCommand { get; }

    /// <summary>
    /// Method subscribers can use to listen for the event that is fired once a template is chosen.
    /// </summary>
    event EventHandler<OpenProjectEventArgs> OpenSelectedTemplate;

    /// <summary>
    /// Return true for can the button can open a template.
    /// </summary>
    /// <returns>True if a template can be opened.</returns>
    bool CanOpenTemplates { get; }

  }
}
