using NeverTranslateNS;
using System;
using System.Windows.Shell;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.ViewModel
{
    /// <summary>
    /// Backs a modal progress dialog whose only button is Cancel. Callers push Progress, steps and
    /// taskbar values. When ShowTimeRemaining is on, each Progress change recomputes an estimated
    /// remaining duration from the time elapsed since StartTime.
    /// </summary>
    public class ProgressDialogViewModel : ReusableDialogViewModel
    {
        private string _Description;
        private bool _ShowTimeRemaining;
        private DateTime _EstimatedDuration;
        /// <summary>
        /// Set in UTC at construction, matching the UtcNow reads in UpdateRemainingTime, so elapsed
        /// time is not skewed by local clock offsets.
        /// </summary>
        private DateTime _StartTime = DateTime.UtcNow;
        private double _Progress;
        private TaskbarItemProgressState _TaskbarState;
        private double _TaskbarProgress;

        public ProgressDialogViewModel(string title, string description)
        {
            HeaderText = title;

            ShowHelpButton = false;
            // The primary button and the window close button are hidden, which leaves the
            // secondary Cancel button as the only way to dismiss the dialog.
            ShowPrimaryActionButton = false;
            ShowSecondaryActionButton = true;
            ShowTimeRemaining = false;
            ShowWindowCloseButton = false;
            SecondaryButtonText = Resources.IDS_Cancel;
            ReusableDialogAutomationID = NeverTranslateClass.NeverTranslate("t-ProgressDialogViewModel");

            Description = description;
        }

        public string Description
        {
            get => _Description;
            set => SetProperty(ref _Description, value);
        }

        public bool ShowTimeRemaining
        {
            get => _ShowTimeRemaining;
            set => SetProperty(ref _ShowTimeRemaining, value);
        }

        public DateTime StartTime
        {
            get => _StartTime;
            set => SetProperty(ref _StartTime, value);
        }

        /// <summary>
        /// The estimate is reported as ready only after progress passes 2, so the early, noisy
        /// estimates are held back. This flag is re-announced only from the Progress setter.
        /// </summary>
        public bool IsEstimatedTimeCalculationReady => ShowTimeRemaining && Progress > 2;

        public DateTime EstimatedDuration
        {
            get => _EstimatedDuration;
            set => SetProperty(ref _EstimatedDuration, value);
        }

        private void UpdateRemainingTime()
        {
            // This guard prevents division by zero and negative rates before any progress has been
            // made.
            if (Progress <= 0)
            {
                return;
            }

            var now = DateTime.UtcNow;
            var elapsedTime = (now - StartTime).TotalSeconds;
            // Linear extrapolation: 30 seconds elapsed at Progress 25 gives 100 * 30 / 25 - 30 =
            // 90 seconds remaining.
            var estRemainingTime = (100 * elapsedTime) / Progress - elapsedTime;
            // The remaining span is stored as ticks in a DateTime counted from DateTime.MinValue,
            // so it reads as a duration, not a clock time.
            EstimatedDuration = new DateTime((now.AddSeconds(estRemainingTime) - now).Ticks);
        }

        public double Progress
        {
            get => _Progress;
            set
            {
                // The estimate is recomputed only when the value changes and ShowTimeRemaining is
                // on.
                if (SetProperty(ref _Progress, value) && ShowTimeRemaining)
                {
                    UpdateRemainingTime();
                    OnPropertyChanged(nameof(IsEstimatedTimeCalculationReady));
                }
            }
        }

        /// <summary>
        /// The progress shown on the dialog's taskbar button; TaskbarProgress runs from 0 to 1.
        /// </summary>
        public TaskbarItemProgressState TaskbarState
        {
            get => _TaskbarState;
            set => SetProperty(ref _TaskbarState, value);
        }

        public double TaskbarProgress
        {
            get => _TaskbarProgress;
            set => SetProperty(ref _TaskbarProgress, value);
        }

        private int _currentStep;
        public int CurrentStep
        {
            get => _currentStep;
            set
            {
                // StepDisplayText formats CurrentStep and MaxStep, so it must be re-announced when
                // either one changes.
                if (SetProperty(ref _currentStep, value))
                {
                    OnPropertyChanged(nameof(StepDisplayText));
                }
            }
        }

        private int _maxStep;
        public int MaxStep
        {
            get => _maxStep;
            set
            {
                if (SetProperty(ref _maxStep, value))
                {
                    OnPropertyChanged(nameof(StepDisplayText));
                    OnPropertyChanged(nameof(ShouldShowSteps));
                }
            }
        }

        public string StepDisplayText => string.Format(Resources.IDS_Step_Display,
            CurrentStep, MaxStep);

        /// <summary>
        /// A single step is not worth showing: MaxStep 1 hides the step text, and MaxStep 3 shows
        /// it.
        /// </summary>
        public bool ShouldShowSteps => MaxStep > 1;

#pragma warning disable CA1721
        public bool LoadSuccessful { get; set; }
#pragma warning restore
    }
}
