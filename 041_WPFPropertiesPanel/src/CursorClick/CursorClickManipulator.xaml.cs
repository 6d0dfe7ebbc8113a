/*
 * Backs a cursor-click editing control. The view model asks an ICursorClickGate for the playhead's
 * click edit state and exposes it as bindable flags and commands. UpdateProperties must run before
 * the flags mean anything, because they all start false. The commands then send navigation and
 * add/remove requests back to the gate, passing the current left-mouse-down state wherever the
 * gate accepts it.
 */
using InteropDependencies.CursorClick;
using System.Windows;
using System.Windows.Controls;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.DynamicProperties;
using WPFElementsRes.Properties;
using System.Windows.Input;

namespace WPFPropertiesPanel.CursorClick
{
    /// <summary>
    /// Interaction logic for CursorClickManipulator.xaml
    /// </summary>
    public partial class CursorClickManipulator : UserControl
    {
        public CursorClickManipulator()
        {
            InitializeComponent();
        }
    }

    public class CursorClickManipulatorViewModel : ViewModelBase, ICursorClickManipulatorViewModel, IPropertyUpdater
    {
        readonly ICursorClickGate _cursorClickGate;

        public CursorClickManipulatorViewModel(ICursorClickGate cursorClickGate)
        {
            // A null gate fails here at construction instead of at the first refresh or command.
            _cursorClickGate = cursorClickGate ?? throw new System.ArgumentNullException("cursorClickGate");

            // Each navigation command reads a private flag for can-execute, and that flag's name
            // is handed to Observe along with this view model.
            PreviousCursorClickCommand = new ActionCommand(MovePlayheadToPreviousCursorClick, () => CanMovePlayheadToPreviousClick)
                                            .Observe(this, nameof(CanMovePlayheadToPreviousClick));
            NextCursorClickCommand = new ActionCommand(MovePlayheadToNextCursorClick, () => CanMovePlayheadToNextClick)
                                            .Observe(this, nameof(CanMovePlayheadToNextClick));

            // Add/remove has no can-execute check; CanAddOrRemoveKeyframe is exposed separately
            // for the view.
            CursorClickKeyframeAddRemoveCommand = new ActionCommand(AddOrRemoveCursorClickKeyframe);
        }

        /// <summary>
        /// Takes one snapshot of edit info for the current mouse state and copies its four fields
        /// into the flags. Call it again after the playhead, mouse state or clicks change, because
        /// nothing in this class refreshes them.
        /// </summary>
        public void UpdateProperties()
        {
            var editInfo = _cursorClickGate.GetCursorClickEditInfo(IsLeftMouseDown);

            CanAddOrRemoveKeyframe = editInfo.CanAddOrRemoveClicks;
            IsPlayheadOverKeyframe = editInfo.IsPlayheadOverClick;
            CanMovePlayheadToPreviousClick = editInfo.HasPreviousClickTime;
            CanMovePlayheadToNextClick = editInfo.HasNextClickTime;
        }

        /// <summary>
        /// Sent to the gate on refresh, navigation and adding, but not when removing.
        /// </summary>
        public bool IsLeftMouseDown { get; set; } = false;

        bool _canMovePlayheadToPreviousClick = false;
        bool CanMovePlayheadToPreviousClick
        {
            get { return _canMovePlayheadToPreviousClick; }
            set { SetProperty(ref _canMovePlayheadToPreviousClick, value, nameof(CanMovePlayheadToPreviousClick)); }
        }

        bool _canMovePlayheadToNextClick = false;
        bool CanMovePlayheadToNextClick
        {
            get { return _canMovePlayheadToNextClick; }
            set { SetProperty(ref _canMovePlayheadToNextClick, value, nameof(CanMovePlayheadToNextClick)); }
        }

        /// <summary>
        /// Both directions call the gate's MovePlayheadToNextClick; true asks for the previous
        /// click and false for the next.
        /// </summary>
        void MovePlayheadToPreviousCursorClick()
        {
            _cursorClickGate.MovePlayheadToNextClick(true, IsLeftMouseDown);
        }

        public ICommand PreviousCursorClickCommand { get; }

        void MovePlayheadToNextCursorClick()
        {
            _cursorClickGate.MovePlayheadToNextClick(false, IsLeftMouseDown);
        }

        public ICommand NextCursorClickCommand { get; }

        bool _isPlayheadOverKeyframe = false;
        public bool IsPlayheadOverKeyframe
        {
            get { return _isPlayheadOverKeyframe; }
            private set { SetProperty(ref _isPlayheadOverKeyframe, value, nameof(IsPlayheadOverKeyframe)); }
        }

        bool _canAddOrRemoveKeyframe = false;
        public bool CanAddOrRemoveKeyframe
        {
            get { return _canAddOrRemoveKeyframe; }
            private set { SetProperty(ref _canAddOrRemoveKeyframe, value, nameof(CanAddOrRemoveKeyframe)); }
        }

        public ICommand CursorClickKeyframeAddRemoveCommand { get; }

        /// <summary>
        /// Picks remove or add from the flag cached by the last UpdateProperties, without querying
        /// the gate again.
        /// </summary>
        void AddOrRemoveCursorClickKeyframe()
        {
            if (IsPlayheadOverKeyframe)
                _cursorClickGate.RemoveKeyframe();
            else
                _cursorClickGate.AddKeyframe(IsLeftMouseDown);
        }

        public string RemoveKeyframeTooltip => Resources.IDS_Tooltip_CursorClickControl_RemoveClick;

        public string AddKeyframeTooltip => Resources.IDS_Tooltip_CursorClickControl_AddClick;
    }
}
