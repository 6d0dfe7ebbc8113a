/*
 * Drives the progress screen: each ProgressState maps to a localized resource text, and
 * CurrentProgress stays between 0 and 100. Unless UseActualValue is set, CurrentProgress never
 * moves backward. An optional timer adds fake progress of one point every ten seconds up to 33,
 * using the same setter as real progress from ExecuteProgressChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.Properties;
using WPFCommonViewModel.ViewModel;

using SysTimer = System.Timers.Timer;

namespace CamtasiaInstallerUI.ViewModel
{
    public class ProgressViewModel : PanelViewModelBase
    {
        public ProgressViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {
            // A state with no entry here makes ProgressStateDisplayName throw
            // KeyNotFoundException, because that property indexes the dictionary directly.
            _progressStates = new Dictionary<ProgressState, ProgressStateText>
            {
                {ProgressState.Prepare, new ProgressStateText("ProgressDialog_TextBox_PreparingInstallation")},
                {ProgressState.InstallWebView2, new ProgressStateText("ProgressDialog_TextBox_InstallingWebView2")},
                {ProgressState.InstallMSVCRedist, new ProgressStateText("ProgressDialog_TextBox_InstallingMSVCRedist")},
                {ProgressState.InstallCamtasia, new ProgressStateText("ProgressDialog_TextBox_InstallingCamtasia", "ObsaDex Camtasia")},
                {ProgressState.Modify, new ProgressStateText("ProgressDialog_TextBox_Modifying")},
                {ProgressState.Repair, new ProgressStateText("ProgressDialog_TextBox_Repairing")},
                {ProgressState.Uninstall, new ProgressStateText("ProgressDialog_TextBox_Uninstalling")},
                {ProgressState.Cancel, new ProgressStateText("ProgressDialog_TextBox_AttemptingToCancel")}
            };
            // A culture change re-raises only the display name, since it is the property whose
            // text comes from resources.
            CultureObserver.CultureChanged += CultureObserverOnCultureChanged;
        }


        private void CultureObserverOnCultureChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(nameof(ProgressStateDisplayName));
        }

        private ProgressState _progressState;
        public ProgressState ProgressState
        {
            get { return _progressState; }
            set
            {
                if (SetProperty(ref _progressState, value, nameof(ProgressState)))
                {
                    OnPropertyChanged(nameof(ProgressStateDisplayName));
                }
            }
        }

        private readonly int _maxFakeProgress = 33;
        private readonly int _fakeProgressStepAmount = 1;
        private readonly TimeSpan _fakeProgressTimerInterval = TimeSpan.FromSeconds(10);
        private SysTimer _fakeProgressTimer;
        
        public bool UseActualValue { get; set; } = false;
        private double _currentProgress = 0.0;
        public double CurrentProgress
        {
            get { return _currentProgress; }

            set
            {
                double newProgress = value;
                // Unless UseActualValue is set, a lower value is replaced by a tiny step forward:
                // at 40, setting 25 stores 40.001. The bar therefore never retreats, and each
                // backward report still nudges it.
                if (newProgress < _currentProgress && !this.UseActualValue)
                    newProgress = _currentProgress + 0.001;

                // Clamping comes after the backward check. At 100, a report of 50 becomes 100.001,
                // clamps back to 100, and the equality check below then skips the notification.
                newProgress = Clamp(0.0, ref newProgress, 100.0);

                if (_currentProgress == newProgress)
                {
                    return;
                }
                _currentProgress = newProgress;
                OnPropertyChanged(nameof(CurrentProgress));
            }
        }


        private readonly Dictionary<ProgressState, ProgressStateText> _progressStates;
        private class ProgressStateText
        {
            public ProgressStateText(string resourceName, string stringFormatArg = "")
            {
                _resourceName = resourceName;
                _stringFormatArg = stringFormatArg;
            }

            /// <summary>
            /// The resource text is looked up on every read, so it follows the current UI culture.
            /// The single argument fills the {0} placeholder and is an empty string for texts that
            /// have no placeholder.
            /// </summary>
            public string LocalizedText => string.Format(Resources.ResourceManager.GetString(_resourceName), _stringFormatArg);

            private readonly string _resourceName;
            private readonly string _stringFormatArg;
        }

        public string ProgressStateDisplayName => _progressStates[this.ProgressState].LocalizedText;

        public void ExecuteProgressChanged(int overallExecuteProgress)
        {
            this.CurrentProgress = overallExecuteProgress;
        }

        /// <summary>
        /// A second call while a timer exists does nothing, so at most one timer runs; it fires
        /// every ten seconds and auto-resets.
        /// </summary>
        public void StartFakeProgressTimerIfNecessary()
        {
            if (null != _fakeProgressTimer)
            {
                return;
            }

            _fakeProgressTimer = new SysTimer(_fakeProgressTimerInterval.TotalMilliseconds);
            _fakeProgressTimer.AutoReset = true;
            _fakeProgressTimer.Elapsed += this.FakeProgressTimer_Elapsed;
            _fakeProgressTimer.Start();
        }

        static T Clamp<T>(T nMin, ref T nValue, T nMax) where T : IComparable<T>
        {
            return (nValue.CompareTo(nMin) < 0) ? nMin : ((nValue.CompareTo(nMax) > 0) ? nMax : nValue);
        }

        /// <summary>
        /// From 31, a tick sets 32. From 32, the next value, 33, reaches the cap, so the timer is
        /// stopped, detached and cleared before 33 is stored. If real progress has already passed
        /// 33, the timer just stops. Clearing the field lets StartFakeProgressTimerIfNecessary
        /// create a new timer later.
        /// </summary>
        private void FakeProgressTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.CurrentProgress >= _maxFakeProgress)
            {
                _fakeProgressTimer.Stop();
                _fakeProgressTimer.Elapsed -= this.FakeProgressTimer_Elapsed;
                this._fakeProgressTimer = null;

                return;
            }

            double nextProgress = this.CurrentProgress + _fakeProgressStepAmount;
            if (nextProgress >= _maxFakeProgress)
            {
                nextProgress = _maxFakeProgress;

                _fakeProgressTimer.Stop();
                _fakeProgressTimer.Elapsed -= this.FakeProgressTimer_Elapsed;
                this._fakeProgressTimer = null;
            }

            this.CurrentProgress = nextProgress;
        }
    }
}
