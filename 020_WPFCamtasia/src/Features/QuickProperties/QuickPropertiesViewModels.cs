using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.SupportedFileExtensions;
using SharedManagedTypes;
using SharedManagedTypes.SupportedFileExtensions;
using SystemWrapper.IO;
using WPFCommonFiles.Wrappers;
using WPFCommonViewModel.Command;
using WPFPropertiesPanel.Extensibility.Contexts;
using WPFSharedFiles.Dialogs;
using WPFPropertiesPanel.ViewModel;
using InteropDependencies.Thumbnail;

namespace WPFCamtasia.Features.QuickProperties
{
  /// <summary>
  /// View model for one audio item in the quick-edit panel, offering remove, replace from a file
  /// picker and replace with a dropped file.
  /// </summary>
  [DebuggerDisplay("QuickPropertiesAudioViewModelLabel: {Label}; Audio filepath: {FilePath}")]
  public class QuickPropertiesAudioViewModel : BaseMediaQuickPropertyViewModel
  {
    // Dependencies
    private readonly IOpenFileDialogWrapper                 _fileDialogWrapper;
    private readonly IUpdateQuickPropertiesAudioContext     _updateQuickPropertiesAudioContext;

    // ICommands
    private ICommand _removeAudioCommand;
    private ICommand _replaceAudioCommand;
    private ICommand _replaceAudioWithFileCommand;

    #region public API

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="fileDialogWrapper">IOpenFileDialog wrapper that provides file handling</param>
    /// <param name="updateQuickPropertiesAudioContext">Update Audio Context</param>
    /// <param name="index">Audio index in the corresponding project Audio media element</param>
    /// <param name="label">Audio label to display</param>
    /// <param name="filePath">Audio media file path</param>
    /// <exception cref="System.ArgumentNullException">
    ///           If updateQuickPropertiesAudioContext is null
    ///           If fileDialogWrapper is null
    /// </exception>
    public QuickPropertiesAudioViewModel(IOpenFileDialogWrapper fileDialogWrapper, IUpdateQuickPropertiesAudioContext updateQuickPropertiesAudioContext, int index, string label, string filePath, bool online) : base(index, label, filePath, online)
    {
      // Both dependencies are used by every command, so a missing one fails here rather than on
      // the first click.
      if ((fileDialogWrapper == null) || (updateQuickPropertiesAudioContext == null))
      {
        throw new ArgumentNullException();
      }

      _fileDialogWrapper               = fileDialogWrapper;
      _updateQuickPropertiesAudioContext = updateQuickPropertiesAudioContext;
    }

    /// <summary>
    /// Gets the currently contained audio filename/filepath
    /// </summary>
    public string FileNameWithExtension { get { return Path.GetFileName(FilePath); } }

    public override void CopyProperties(BaseQuickPropertyViewModel vm)
    {
      // CopyProperties sets _isUIUpdating for the copy, and ValueRestorer puts back the previous
      // value afterwards, so updates caused by the copy can be told apart from user edits.
      ValueRestorer.CallAction(ref _isUIUpdating, () =>
      {
        _isUIUpdating = true;

        CopyBaseProperties(vm);
      });
    }

    /// <summary>
    /// Audio has no thumbnail or other deferred work to run, so this is intentionally empty.
    /// </summary>
    public override void PerformUpdates()
    {
    }

    #endregion

    #region Command Callbacks

    #region RemoveAudioCommand

    /// <summary>
    /// Event callback for when the user clicks to remove the audio
    /// </summary>
    private void RemoveAudio()
    {
      _updateQuickPropertiesAudioContext.RemoveQuickPropertiesMedia(Index);
    }

    public ICommand RemoveAudioCommand
    {
      get { return _removeAudioCommand ?? (_removeAudioCommand = new RelayCommand(RemoveAudio, () => true)); }
    }
    #endregion



    #region ReplaceAudioCommand
    public ICommand ReplaceAudioCommand
    {
      get
      {
        return _replaceAudioCommand ?? (_replaceAudioCommand = new RelayCommand(ReplaceAudio, () => true));
      }
    }

    /// <summary>
    /// Opens a single-select picker limited to supported audio extensions. The media is replaced
    /// only if the dialog returns true.
    /// </summary>
    private void ReplaceAudio()
    {
      var filter = new SupportedFileExtensionFilterBuilder(new SupportedFileExtensionChecker())
                   .BuildFileExtensionFilter(SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.Audio, Enumerable.Empty<string>());
      _fileDialogWrapper.CreateFileDialog();
      _fileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), string.Empty);
      _fileDialogWrapper.Multiselect      = false;
      _fileDialogWrapper.Filter           = filter;
      _fileDialogWrapper.FilterIndex      = 0;
      if (_fileDialogWrapper.ShowDialog())
      {
        _updateQuickPropertiesAudioContext.ReplaceQuickPropertiesMedia(Index, _fileDialogWrapper.FileName);
      }
      // The dialog is reset whether or not a file was chosen, so the shared wrapper starts clean
      // for the next caller.
      _fileDialogWrapper.ResetFileDialog();
    }
    #endregion

    #region ReplaceAudioWithFileCommand

    public ICommand ReplaceAudioWithFileCommand
    {
      get { return _replaceAudioWithFileCommand ?? (_replaceAudioWithFileCommand = new RelayCommand<string>(ReplaceAudioWithFile, x => true)); }
    }

    /// <summary>
    /// Used for dropped files. The file name is passed on unchecked, and the command's CanExecute
    /// always returns true.
    /// </summary>
    private void ReplaceAudioWithFile(string fileName)
    {
      _updateQuickPropertiesAudioContext.ReplaceQuickPropertiesMedia(Index, fileName);
    }
    #endregion
    #endregion
  }

  /// <summary>
  /// View model for a callout item: its fill colour and its shape, picked from the shapes in the
  /// callout's category.
  /// </summary>
  [DebuggerDisplay("QuickPropertiesCalloutViewModel Label: {Label}; FillColor: {FillColor}; Callout: {SelectedRemixCallout}")]
  public class QuickPropertiesCalloutViewModel : BaseQuickPropertyViewModel
  {
    // Dependencies
    private readonly IUpdateQuickPropertiesCalloutContext _updateQuickPropertiesContext;
    private readonly IRemixCalloutInfoAppContext          _remixCalloutInfoAppContext;

    public Dictionary<CalloutCategory, List<CalloutShapeComboBoxItem>> RemixShapes;

    #region internal members
    private byte _alpha;
    private Color _fillColor;

    private CalloutCategory _calloutCategory;

    private CalloutShapeComboBoxItem _selectedRemixShapeNoText;

    #endregion

    #region public API

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="updateQuicKPropertiesContext">Update Callout Context</param>
    /// <param name="remixCalloutInfoAppContext">Remix Callout Info Context</param>
    /// <param name="index">Callout index in the corresponding project media element</param>
    /// <param name="label">Callout label to display</param>
    /// <param name="clr">Callout fill color</param>
    /// <param name="shape">Callout shape</param>
    public QuickPropertiesCalloutViewModel(IUpdateQuickPropertiesCalloutContext updateQuicKPropertiesContext, IRemixCalloutInfoAppContext remixCalloutInfoAppContext, int index, string label, Color clr, string shape) : base(index, label)
    {
      _updateQuickPropertiesContext = updateQuicKPropertiesContext;
      _remixCalloutInfoAppContext   = remixCalloutInfoAppContext;

      // Must be assigned before SetCalloutCategory and SetRemixShapeFromString, because both read
      // RemixShapes.
      RemixShapes = _remixCalloutInfoAppContext.RemixShapes;

      _fillColor  = clr;
      _alpha      = clr.A;

      // The category must be set first, because SetRemixShapeFromString searches only the list of
      // the current category.
      SetCalloutCategory(shape);
      // Assigning SelectedRemixCallout here goes through its setter, so a matching shape calls
      // ChangeQuickPropertiesShape during construction.
      SetRemixShapeFromString(shape);
    }

    /// <summary>
    /// Callouts Fill Color
    /// </summary>
    public Color FillColor
    {
      get { return _fillColor; }
      set { UpdateProperty(ref _fillColor, value, _updateQuickPropertiesContext.ChangeQuickPropertiesColor); }
    }

    public override void CopyProperties(BaseQuickPropertyViewModel vm)
    {
      ValueRestorer.CallAction(ref _isUIUpdating, () =>
      {
        _isUIUpdating = true;
        CopyBaseProperties(vm);
        // Throws InvalidCastException if vm is not a callout view model.
        var callout       = (QuickPropertiesCalloutViewModel) vm;
        _alpha            = callout.FillColor.A;
        FillColor         = callout.FillColor;
        SelectedRemixCallout = callout.SelectedRemixCallout;
      });
    }

    public List<CalloutShapeComboBoxItem> AvailableRemixCallouts
    {
      get { return GetRemixShapesFromCategory(_calloutCategory); }
    }

    /// <summary>
    ///   Gets or sets the shape list item, storing both the image object & display string
    /// </summary>
    public CalloutShapeComboBoxItem SelectedRemixCallout
    {
      get { return _selectedRemixShapeNoText; }
      set
      {
        // A null selection, for example when Find matches nothing, is stored but not sent to the
        // update context.
        if (SetProperty(ref _selectedRemixShapeNoText, value) && _selectedRemixShapeNoText != null)
        {
          // The map lookup throws KeyNotFoundException if the shape has no file entry.
          _updateQuickPropertiesContext.ChangeQuickPropertiesShape(Index, CalloutConverter.RemixCalloutShapeToFileMap[_selectedRemixShapeNoText.CalloutShape]);
        }
      }
    }

    #endregion

    #region helper methods
    /// <summary>
    ///  Get the list of all Remix shapes within a certain category
    /// </summary>
    /// <param name="calloutCategory"></param>
    /// <returns></returns>
    private List<CalloutShapeComboBoxItem> GetRemixShapesFromCategory(CalloutCategory calloutCategory)
    {
      // A category with no entry gives an empty list rather than a lookup failure, so a binding
      // always receives a list.
      if ( !RemixShapes.ContainsKey(calloutCategory) )
        return new List<CalloutShapeComboBoxItem>();

      return RemixShapes[calloutCategory];
    }

    /// <summary>
    /// Returns shape from old shape file path
    /// </summary>
    /// <param name="shape">old shape file path</param>
    /// <returns>returns  shape</returns>
    private string GetShapeFromShapeMap(string shape)
    {
      // Null, empty or unmapped file paths all become an empty string, so callers never receive
      // null.
      if( string.IsNullOrEmpty(shape) )
        return string.Empty;

      string shapeFromMap;
      CalloutConverter.RemixCalloutFileToShapeMap.TryGetValue(shape, out shapeFromMap);

      if (shapeFromMap == null)
        return string.Empty;

      return shapeFromMap;
    }

    /// <summary>
    /// Sets new Remix shape from old shape file path
    /// </summary>
    /// <param name="shape">old shape file path</param>
    private void SetRemixShapeFromString(string shape)
    {
      // convert old shapefile to new shapename
      string remixShape = GetShapeFromShapeMap(shape);

      // Find returns null when no shape in the category matches, which leaves SelectedRemixCallout
      // null.
      if (RemixShapes.ContainsKey(_calloutCategory))
      {
        // set comboboxitem to that object that has the same remix shapename
        SelectedRemixCallout = RemixShapes[_calloutCategory].Find(x => x.CalloutShape == remixShape);
      }
    }

    /// <summary>
    /// Gets the callout category from the remix shape name
    /// </summary>
    /// <param name="shape">remix shape name</param>
    private void SetCalloutCategory(string shape)
    {
      // convert old shapefile to new shapename
      string remixShape = GetShapeFromShapeMap(shape);

      // iterate through dictionary category entries to find inner list that contains remix shape
      foreach (var item in RemixShapes)
      {
        // The first category containing the shape wins. If none matches, _calloutCategory keeps
        // its default enum value.
        foreach (var comboBoxItem in item.Value)
        {
          if (comboBoxItem.CalloutShape == remixShape)
          {
            _calloutCategory = item.Key;
            return;
          }
        }
      }
    }
    #endregion
  }

  /// <summary>
  /// View model for one image item: its thumbnail, plus remove and replace from a file picker or a
  /// dropped file.
  /// </summary>
  [DebuggerDisplay("QuickPropertiesVisualViewModel Label: {Label}; Visual filepath: {FilePath}; Size: {_dimensions}")]
  public class QuickPropertiesVisualViewModel : BaseMediaQuickPropertyViewModel
  {
    // Dependencies
    private readonly IUpdateQuickPropertiesVisualContext _updateQuickPropertiesVisualContext;
    private readonly IRequestThumbnailContext             _requestThumbnailContext;
    private readonly IOpenFileDialogWrapper               _openFileDialogWrapper;

    #region Members
    private Size _dimensions;

    private ImageSource _thumbnail;

    private ICommand _removeVisualCommand;
    private ICommand _replaceVisualCommand;
    private ICommand _replaceVisualWithFileCommand;

    /// <summary>
    /// Thumbnails are requested at this height, and their width is scaled to keep the image's
    /// aspect ratio.
    /// </summary>
    public static double ThumbnailHeight
    {
      get { return 75.3; }    
    }

    #endregion
    #region public api
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="openFileDialogWrapper">OpenFileDialog wrapper that provides file handling</param>
    /// <param name="updateQuickPropertiesVisualContext">Update Visual Context</param>
    /// <param name="requestThumbnailContext">Request Thumbnail Context</param>
    /// <param name="index">Visual index in the corresponding project Visual media element</param>
    /// <param name="label">Visual label to display</param>
    /// <param name="filePath">Visual media file path</param>
    /// <exception cref="argumentnullexception">
    ///           If updateQuickPropertiesVisualContext is null
    ///           If openFileDialogWrapper is null
    ///           If requestThumbnailContext is null
    /// </exception>
    public QuickPropertiesVisualViewModel(IOpenFileDialogWrapper openFileDialogWrapper,
                                          IUpdateQuickPropertiesVisualContext updateQuickPropertiesVisualContext,
                                          IRequestThumbnailContext requestThumbnailContext,
                                          int index,
                                          string label,
                                          string filePath,
                                          Size dimensions, 
                                          bool online) : base(index, label, filePath, online)
    {
      if ((updateQuickPropertiesVisualContext == null) || (openFileDialogWrapper == null) || (requestThumbnailContext == null))
      {
        throw new ArgumentNullException();
      }

      _updateQuickPropertiesVisualContext = updateQuickPropertiesVisualContext;
      _requestThumbnailContext            = requestThumbnailContext;
      _openFileDialogWrapper              = openFileDialogWrapper;
      _dimensions                         = dimensions;
    }

    /// <summary>
    /// Request for visual thumbnail
    /// </summary>
    protected void RequestThumbnail()
    {
      // Only online media get a thumbnail request. For other states the thumbnail stays null.
      if (CurrentMediaState == QuickPropertyMediaViewStates.OnlineMedia)
      {
        // The "QuickProperties" tag must match the check in ThumbnailLoaded, or the loaded
        // thumbnail will be ignored.
        _requestThumbnailContext.RequestThumbnail(FilePath, "QuickProperties", GetThumbnailSize(_dimensions));
      }
    }

    /// <summary>
    /// Gets the size for the thumbnail
    /// </summary>
    /// <param name="dimensions">Dimensions of the visual</param>
    /// <returns></returns>
    private static Size GetThumbnailSize(Size dimensions)
    {
      // Scales the image so its height becomes ThumbnailHeight, then truncates both sides to whole
      // numbers. For example, 1920x1080 gives a factor of about 14.34, so the size is 133x75. A
      // zero height makes the factor 0 and the division gives infinity or NaN before the int cast.
      double aspect = dimensions.Height / ThumbnailHeight;
      return new Size((int)(dimensions.Width / aspect), (int)(dimensions.Height / aspect));
    }

    public ImageSource Thumbnail
    {
      get{return _thumbnail;}
      set
      {
        _thumbnail = value;
        OnPropertyChanged("Thumbnail");
      }
    }

    public override void CopyProperties(BaseQuickPropertyViewModel vm)
    {
      ValueRestorer.CallAction(ref _isUIUpdating, () =>
      {
        _isUIUpdating = true;
        // The path is saved before the copy so that the thumbnail is taken over only when the file
        // actually changed. An unchanged file keeps its current thumbnail.
        var fileName = FilePath;
        CopyBaseProperties(vm);

        var visual  = (QuickPropertiesVisualViewModel) vm;
        _dimensions = visual._dimensions;

        if (FilePath != fileName)
        {
          Thumbnail = visual.Thumbnail;
        }

      });
    }

    /// <summary>
    /// Event callback notification when a Thumbnail is loaded
    /// </summary>
    /// <param name="args">ThumbnailLoadedEventArgs that contains the loaded thumbnail image</param>
    public override void ThumbnailLoaded(ThumbnailLoadedEventArgs args)
    {
      // Thumbnails requested by other parts of the panel are ignored. A result is also ignored if
      // its file no longer matches this item's path.
      if (args.RequestSource != "QuickProperties")
        return;
      if (args.FilePath == FilePath)
      {
        Thumbnail = args.Thumbnail;
      }
    }

    public override void PerformUpdates()
    {
      // A thumbnail is requested only while none is set, so repeated update passes do not send the
      // request again.
      if (Thumbnail == null)
        RequestThumbnail();
    }
    #endregion

    #region Command Callbacks

    #region RemoveVisualCommand

    /// <summary>
    /// Event callback for when the user clicks to remove the Visual
    /// </summary>
    private void RemoveVisual()
    {
      _updateQuickPropertiesVisualContext.RemoveQuickPropertiesMedia(Index);
    }

    public ICommand RemoveVisualCommand
    {
      get { return _removeVisualCommand ?? (_removeVisualCommand = new RelayCommand(RemoveVisual, () => true)); }
    }
    #endregion


    #region ReplaceVisualCommand
    public ICommand ReplaceVisualCommand
    {
      get
      {
        return _replaceVisualCommand ?? (_replaceVisualCommand = new RelayCommand(ReplaceVisual, () => true));
      }
    }

    /// <summary>
    /// Same picker flow as for audio, limited to image extensions, with the dialog reset whether or
    /// not a file was chosen.
    /// </summary>
    private void ReplaceVisual()
    {
      var filter =
        new SupportedFileExtensionFilterBuilder(new SupportedFileExtensionChecker()).BuildFileExtensionFilter(
                                                                                                              SupportedFileExtensionFilterBuilder
                                                                                                                .DefaultSupportedFileCategories
                                                                                                                .Images, Enumerable.Empty<string>());

      _openFileDialogWrapper.CreateFileDialog();
      _openFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), string.Empty);
      _openFileDialogWrapper.Multiselect      = false;
      _openFileDialogWrapper.Filter           = filter;
      _openFileDialogWrapper.FilterIndex      = 0;
      if (_openFileDialogWrapper.ShowDialog())
      {
        _updateQuickPropertiesVisualContext.ReplaceQuickPropertyVisual(Index,  _openFileDialogWrapper.FileName);
      }
      _openFileDialogWrapper.ResetFileDialog();
    }
    #endregion

    #region ReplaceVisualWithFileCommand

    public ICommand ReplaceVisualWithFileCommand
    {
      get { return _replaceVisualWithFileCommand ?? (_replaceVisualWithFileCommand = new RelayCommand<string>(ReplaceVisualWithFile, x => true)); }
    }

    private void ReplaceVisualWithFile(string fileName)
    {
      _updateQuickPropertiesVisualContext.ReplaceQuickPropertyVisual(Index, fileName);
    }
    #endregion
    #endregion
  }
}
