/*
 * Builds the lists of effect entries for an editor tool panel, grouped as visual, audio, general
 * cursor, left-click cursor and right-click cursor effects, and tracks which cursor tab is
 * selected. The constructor stores the timeline view model and editor interop and then fills all
 * five lists once; every entry is built with that timeline view model, and visual and audio
 * entries also get a brush read from a shared color resource dictionary. Lists are assigned
 * through property setters so bound views are notified, and replacing a click list also notifies
 * its sorted view. Separator entries split each list into groups.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using NeverTranslateNS;
using WPFCamtasia.View;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Service;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;

using System.Collections.ObjectModel;
using EffectType = InteropDependencies.Effects.EffectType;


namespace WPFCamtasia.ViewModel
{
  public class ToolPanelEffectsManager : ViewModelBase
  {
    private ObservableCollection<ToolPanelEffectControlViewModel> _VisualEffects;
    private ObservableCollection<ToolPanelEffectControlViewModel> _AudioEffects;
    private ObservableCollection<ToolPanelEffectControlViewModel> _CursorEffects;
    private ObservableCollection<ToolPanelEffectControlViewModel> _LeftClickCursorEffects;
    private ObservableCollection<ToolPanelEffectControlViewModel> _RightClickCursorEffects;
    /// <summary>
    /// The selected cursor tab, kept as the integer value of a CursorTab.
    /// </summary>
    private int _currentCursorTab;

    public ObservableCollection<ToolPanelEffectControlViewModel> VisualEffects
    {
      get
      {
        return _VisualEffects;
      }
      set
      {
        SetProperty(ref _VisualEffects, value, "VisualEffects");
      }
    }
    public ObservableCollection<ToolPanelEffectControlViewModel> AudioEffects
    {
      get
      {
        return _AudioEffects;
      }
      set
      {
        SetProperty(ref _AudioEffects, value, "AudioEffects");
      }
    }
    public ObservableCollection<ToolPanelEffectControlViewModel> CursorEffects
    {
      get
      {
        return _CursorEffects;
      }
      set
      {
        SetProperty(ref _CursorEffects, value, "CursorEffects");
      }
    }

    public ObservableCollection<ToolPanelEffectControlViewModel> LeftClickCursorEffects
    {
      get
      {
        return _LeftClickCursorEffects;
      }
      set
      {
        // LeftClickCursorEffectsSorted has no field of its own and is computed from this list, so
        // it is re-announced here, but only when SetProperty returns true.
        if (SetProperty(ref _LeftClickCursorEffects, value, "LeftClickCursorEffects"))
          OnPropertyChanged("LeftClickCursorEffectsSorted");
      }
    }
    public ObservableCollection<ToolPanelEffectControlViewModel> LeftClickCursorEffectsSorted
    {
      get
      {
        // Each read builds a new collection ordered by EffectName, so edits to the returned
        // collection never reach LeftClickCursorEffects. This class raises a change for it only
        // from the LeftClickCursorEffects setter.
        return new ObservableCollection<ToolPanelEffectControlViewModel>(LeftClickCursorEffects.OrderBy(effect => effect.EffectName));
      }
    }
    public ObservableCollection<ToolPanelEffectControlViewModel> RightClickCursorEffectsSorted
    {
      get
      {
        // Same pattern as the left-click view: a fresh copy ordered by EffectName, announced only
        // from the RightClickCursorEffects setter.
        return new ObservableCollection<ToolPanelEffectControlViewModel>(RightClickCursorEffects.OrderBy(effect => effect.EffectName));
      }
    }

    public ObservableCollection<ToolPanelEffectControlViewModel> RightClickCursorEffects
    {
      get
      {
        return _RightClickCursorEffects;
      }
      set
      {
        if (SetProperty(ref _RightClickCursorEffects, value, "RightClickCursorEffects"))
          OnPropertyChanged("RightClickCursorEffectsSorted");
      }
    }

    /// <summary>
    /// Set only in the constructor and passed to every effect entry the populate methods create.
    /// </summary>
    public TimelineViewModel TimelineViewModel { get; private set; }
    public IEditorInterop EditorInterop { get; private set; }

    public ToolPanelEffectsManager(TimelineViewModel timelineViewModel, IEditorInterop editorInterop)
    {
      TimelineViewModel = timelineViewModel;
      EditorInterop = editorInterop;

      // The populate calls must follow the assignments above, because each entry is built with
      // TimelineViewModel; called earlier, every entry would get null instead.
      PopulateVisualEffects();
      PopulateAudioEffects();
      PopulateCursorEffects();
    }

    public void Initialize()
    {
    }

    public void CleanUp()
    {
    }

    public void ShowCursorTab(CursorTab tab)
    {
      // Goes through the CurrentCursorTab setter rather than the field so the change is notified;
      // the enum is stored as its underlying integer.
      CurrentCursorTab = (int)tab;
    }

    public int CurrentCursorTab
    {
      get
      {
        return _currentCursorTab;
      }
      set
      {
        SetProperty(ref _currentCursorTab, value, "CurrentCursorTab");
      }
    }

    private void PopulateVisualEffects()
    {
      // A new dictionary is loaded from the component resource on each call; PopulateAudioEffects
      // loads its own copy of the same resource.
      ResourceDictionary dictionary = new ResourceDictionary();
      dictionary.Source = new Uri(NeverTranslateClass.NeverTranslate("/WPFCommonFiles;component/Resources/Themes/CamtasiaSpecificColorDictionary.xaml"), UriKind.RelativeOrAbsolute);
      // The as cast yields null if the key holds something other than a SolidColorBrush, and that
      // null would then be handed to each entry below.
      SolidColorBrush visualBrush = dictionary[NeverTranslateClass.NeverTranslate("EffectVisualBrush")] as SolidColorBrush;

      // Entries appear in this order: five effects sharing visualBrush, a separator, then
      // ClipSpeed and Captions, which each take their own brush from the same dictionary.
      VisualEffects = new ObservableCollection<ToolPanelEffectControlViewModel>
      {
        new ToolPanelEffectControlViewModel(EffectType.Callout, TimelineViewModel, visualBrush),
        new ToolPanelEffectControlViewModel(EffectType.Spotlight, TimelineViewModel, visualBrush),
        new ToolPanelEffectControlViewModel(EffectType.Title, TimelineViewModel, visualBrush),
        new ToolPanelEffectControlViewModel(EffectType.ZoomAndPan, TimelineViewModel, visualBrush),
        new ToolPanelEffectControlViewModel(EffectType.ClipSlideIn, TimelineViewModel, visualBrush),

        new ToolPanelEffectControlViewModel { IsSeparator = true },

        new ToolPanelEffectControlViewModel(EffectType.ClipSpeed, TimelineViewModel, dictionary[NeverTranslateClass.NeverTranslate("EffectClipSpeedBrush")] as SolidColorBrush),
        new ToolPanelEffectControlViewModel(EffectType.Captions, TimelineViewModel, dictionary[NeverTranslateClass.NeverTranslate("EffectHotSpotBrush")] as SolidColorBrush),
      };
    }

    private void PopulateAudioEffects()
    {
      ResourceDictionary dictionary = new ResourceDictionary();
      dictionary.Source = new Uri(NeverTranslateClass.NeverTranslate("/WPFCommonFiles;component/Resources/Themes/CamtasiaSpecificColorDictionary.xaml"), UriKind.RelativeOrAbsolute);
      // Brush shared by the four audio effects below.
      SolidColorBrush audioBrush = dictionary[NeverTranslateClass.NeverTranslate("EffectAudioBrush")] as SolidColorBrush;

      // Four audio effects, a separator, then a ClipSpeed entry with the same brush key as in the
      // visual list; it is a separate instance from the visual list's ClipSpeed entry.
      AudioEffects = new ObservableCollection<ToolPanelEffectControlViewModel>
      {
        new ToolPanelEffectControlViewModel(EffectType.Fade, TimelineViewModel, audioBrush),
        new ToolPanelEffectControlViewModel(EffectType.Volume, TimelineViewModel, audioBrush),
        new ToolPanelEffectControlViewModel(EffectType.NoiseReduction, TimelineViewModel, audioBrush),
        new ToolPanelEffectControlViewModel(EffectType.Normalize, TimelineViewModel, audioBrush),

        new ToolPanelEffectControlViewModel { IsSeparator = true },
        new ToolPanelEffectControlViewModel(EffectType.ClipSpeed, TimelineViewModel, dictionary[NeverTranslateClass.NeverTranslate("EffectClipSpeedBrush")] as SolidColorBrush),
      };
    }

    private void PopulateCursorEffects()
    {
      // Cursor entries use the two-argument constructor, so they get no brush from the color
      // dictionary.
      CursorEffects = new ObservableCollection<ToolPanelEffectControlViewModel>
      {
        new ToolPanelEffectControlViewModel(EffectType.HideCursor, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.GreenScreen, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.Cursor, TimelineViewModel),
      };
      // Five cursor-tail settings, a separator, then cursor zoom; assigning through the setter
      // also notifies LeftClickCursorEffectsSorted.
      LeftClickCursorEffects = new ObservableCollection<ToolPanelEffectControlViewModel>
      {
        new ToolPanelEffectControlViewModel(EffectType.CursorTailColor, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.CursorTailHighlightColor, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.CursorTailMaxBufferFrames, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.CursorTailtOpacity, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.CursorTailtWidth, TimelineViewModel),

        new ToolPanelEffectControlViewModel { IsSeparator = true },
        new ToolPanelEffectControlViewModel(EffectType.CursorZoom, TimelineViewModel),
      };
      // Mirrors the left-click list item for item using the right-click effect types, and its
      // setter likewise notifies RightClickCursorEffectsSorted.
      RightClickCursorEffects = new ObservableCollection<ToolPanelEffectControlViewModel>
      {
        new ToolPanelEffectControlViewModel(EffectType.RightClickCursorTailColor, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.RightClickCursorTailHighlightColor, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.RightClickCursorTailMaxBufferFrames, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.RightClickCursorTailtOpacity, TimelineViewModel),
        new ToolPanelEffectControlViewModel(EffectType.RightClickCursorTailtWidth, TimelineViewModel),

        new ToolPanelEffectControlViewModel { IsSeparator = true },
        new ToolPanelEffectControlViewModel(EffectType.RightClickCursorZoom, TimelineViewModel),
      };
    }
  }
}
