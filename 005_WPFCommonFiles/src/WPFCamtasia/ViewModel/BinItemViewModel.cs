/*
 * Holds the display state of one media bin entry: its thumbnail, name, path, preformatted
 * duration, dimension and size strings, and the raw values behind them. Selection and online
 * changes are reported to the ISelectionState given to the constructor, so the owning container
 * can react whenever one item changes. Properties derived from other fields get their change
 * notifications raised by hand from the setters of the fields they depend on. Renaming is turned
 * off at this level, and subclasses can override it.
 */
using System;
using System.Windows.Media.Imaging;
using NeverTranslateNS;
using WPFCamtasia.ToolPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using ISelectionState = WPFCamtasia.ViewModel.ISelectionState;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// Provides core operations of a bin item.
    /// This implementation should never be instantiated.  Use subclasses instead.
    /// </summary>
	public abstract class BinItemViewModel : RenamableViewModel, ISelectableViewModel
	{
	    private BitmapSource _thumbnail;
	    private string _itemName;
	    private string _strDuration;
	    private bool _isSelected;
	    private bool _isOnline;
	    private BinItemOfflineStatus _itemOfflineStatus;
	    private string _strDimensions;
	    private string _strSize;
        /// <summary>
        /// Starts as an empty string rather than null, so reads before the first assignment give an
        /// empty path; the setter can still store null later.
        /// </summary>
        private string _itemPath = String.Empty;
        private Tuple<int, int> _itemDimensions;
        private UInt64 _itemSize;
        private double _itemDuration;
        private double _frameRate;

		/// <summary>
		/// The selection state is stored without a null check, so a null argument only fails later,
		/// when IsSelected or IsOnline actually changes and calls into it.
		/// </summary>
		protected BinItemViewModel(ISelectionState selectionState)
		{
			SelectionState = selectionState;
		}

        public ISelectionState SelectionState { get; private set; }

        public BitmapSource Thumbnail
	    {
            get { return _thumbnail; }
	        set { SetProperty(ref _thumbnail, value); }
	    }

		public string ItemName
        {
            get { return _itemName; }
		    set
		    {
                // DisplayPropertiesString is built from ItemName, so its notification is raised
                // here; without it, bound labels would keep showing the old name.
                if (SetProperty(ref _itemName, value))
                {
                    OnPropertyChanged("DisplayPropertiesString");
                }
		    }
		}

	    public string DisplayPropertiesString
	    {
            get
            {
                // With a details label L and an item named clip.mp4, this yields L - "clip.mp4".
                return string.Format(NeverTranslateClass.NeverTranslate("{0} - \"{1}\""), Resources.IDS_Details, ItemName);
            }
	    }

        public string ItemPath
        {
            get { return _itemPath; }
		    set
		    {
                SetProperty(ref _itemPath, value);
		    }
		}

		public string StrDuration
		{
			get { return _strDuration; }
			set { SetProperty(ref _strDuration, value); }
		}

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The container is told only when SetProperty reports a change, so assigning the
                // current value does not cause the selection to be recomputed.
                if (SetProperty(ref _isSelected, value))
                {
                    SelectionState.NotifySelectionChanged();
                }
            }
        }

        /// <summary>
        /// This event is separate from the selection-state callback: it fires only when
        /// InvokeSelectionChanged is called explicitly, never from the IsSelected setter.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;

        public void InvokeSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool IsOnline
	    {
            get { return _isOnline; }
		    set
		    {
                // Going online or offline changes whether the size is shown and can change what
                // the selection allows, so both are refreshed, but only on a real change.
                if (SetProperty(ref _isOnline, value))
                {
                    OnPropertyChanged("ShouldShowSize");
                    SelectionState.NotifySelectionChanged();
                }
		    }
	    }

	    /// <summary>
	    /// The default follows IsOnline. An override that depends on other state still only gets
	    /// the notification raised by the IsOnline setter.
	    /// </summary>
	    public virtual bool ShouldShowSize
	    {
            get
            {
                return IsOnline;
            }
	    }

	    public BinItemOfflineStatus ItemOfflineStatus
	    {
            get { return _itemOfflineStatus; }
		    set
		    {
                SetProperty(ref _itemOfflineStatus, value);
		    }
	    }

	    public string StrDimensions
	    {
            get { return _strDimensions; }
		    set
		    {
                SetProperty(ref _strDimensions, value);
		    }
	    }

	    public string StrSize
	    {
            get { return _strSize; }
		    set
		    {
                SetProperty(ref _strSize, value);
		    }
	    }

        /// <summary>
        /// The raw dimensions, size, duration and frame rate are set independently of the Str* text
        /// properties, and nothing here keeps the two in step.
        /// </summary>
        public Tuple<int, int> ItemDimensions
        {
            get { return _itemDimensions; }
		    set
		    {
                SetProperty(ref _itemDimensions, value);
		    }
		}

        public ulong ItemSize
        {
            get { return _itemSize; }
		    set
		    {
                SetProperty(ref _itemSize, value);
		    }
		}

        public double ItemDuration
        {
            get { return _itemDuration; }
		    set
		    {
                SetProperty(ref _itemDuration, value);
		    }
		}

        public double FrameRate
        {
            get { return _frameRate; }
		    set
		    {
                SetProperty(ref _frameRate, value);
		    }
		}

        #region ImageRenameableItem

        /// <summary>
        /// Does nothing, which matches CanRename returning false; a subclass must override both to
        /// support renaming.
        /// </summary>
        public override void RequestRename(string newName)
        {
        }

        public override bool CanRename
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
