/*
 * Tracks which caption style settings fail accessibility compliance and exposes them to a WPF
 * view. When the captions gate raises its global-properties-changed event, each compliance flag in
 * the status adds or removes its warning type in Warnings. Every change to that collection
 * re-raises ADACompliant. The make-compliant command asks the gate to adjust the settings and
 * closes the pop-up. CleanUp detaches both handlers that the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Captions;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ViewModel
{
    public class CaptionsADAManager : ViewModelBase
    {
        private ICaptionsGate _captionsGate;

        public ObservableCollection<CaptionADAWarningType> Warnings { get; } 
            = new ObservableCollection<CaptionADAWarningType>();

        public CaptionsADAManager(ICaptionsGate captionsGate)
        {
            _captionsGate = captionsGate;
            // This replaces the collection made by the property initializer, so the handler must
            // be attached after this line to sit on the instance that Warnings returns.
            Warnings = new ObservableCollection<CaptionADAWarningType>();
            Warnings.CollectionChanged += Warnings_CollectionChanged;
            // With a null gate no compliance events arrive, so Warnings stays empty and
            // ADACompliant stays true.
            if (_captionsGate != null)
            {
                _captionsGate.CaptionGlobalPropertiesChanged += CaptionGlobalPropertiesChangedHandler;
            }
        }

        /// <summary>
        /// Maps each warning type to its localized resource text; any value not listed gives an
        /// empty string.
        /// </summary>
        public static string GetWarningTextForEnum(CaptionADAWarningType warningType)
        {
            switch (warningType)
            {
                case CaptionADAWarningType.ALIGNMENT:
                    return WPFElementsRes.Properties.Resources.IDS_Caption_ADAWarning_Alignment;
                case CaptionADAWarningType.BACKGROUND_COLOR:
                    return WPFElementsRes.Properties.Resources.IDS_Caption_ADAWarning_BackgroundColor;
                case CaptionADAWarningType.BACKGROUND_OPACITY:
                    return WPFElementsRes.Properties.Resources.IDS_Caption_ADAWarning_BackgroundOpacity;
                case CaptionADAWarningType.FONT_COLOR:
                    return WPFElementsRes.Properties.Resources.IDS_Caption_ADAWarning_FontColor;
                case CaptionADAWarningType.FONT_SIZE:
                    return WPFElementsRes.Properties.Resources.IDS_Caption_ADAWarning_FontSize;
                case CaptionADAWarningType.FONT_TYPE:
                    return WPFElementsRes.Properties.Resources.IDS_Caption_ADAWarning_FontType;
                default:
                    return string.Empty;
            }
        }

        public void CleanUp()
        {
            Warnings.CollectionChanged -= Warnings_CollectionChanged;
            if (_captionsGate != null)
            {
                _captionsGate.CaptionGlobalPropertiesChanged -= CaptionGlobalPropertiesChangedHandler;
            }
        }

        private void Warnings_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add or remove can change whether the list is empty, so bindings are told to
            // re-read ADACompliant.
            OnPropertyChanged(nameof(ADACompliant));
        }

        private void MakeCompliant()
        {
            _captionsGate.MakeCompliant();
            // Passing false makes the setter store false whatever the compliance state, so the
            // pop-up closes even if warnings remain.
            ADACaptionPopUpOpen = false;
        }

        private ICommand _makeCompliantCommand = null;

        public ICommand MakeCompliantCommand
        {
            get
            {
                // The command is created on first read and cached; its can-execute always returns
                // true, so it never disables a bound control.
                return _makeCompliantCommand ?? (_makeCompliantCommand = new RelayCommand(() => MakeCompliant(), () => true));
            }
        }

        #region _captionGate handlers

        private void CaptionGlobalPropertiesChangedHandler(object sender, CaptionGlobalPropertiesChangedUIEventArgs e)
        {
            UpdateWarningsBasedOnCompliance(e.ComplianceStatus);
        }

        #endregion

        #region Update warnings

        /// <summary>
        /// The six flags are checked independently, and this order decides the order in which new
        /// warnings are appended. FontFamilyCompliant drives the FONT_TYPE warning.
        /// </summary>
        private void UpdateWarningsBasedOnCompliance(ADAComplianceStatus status)
        {
            UpdateSingleWarningBasedOnStatus(status.AlignmentCompliant, CaptionADAWarningType.ALIGNMENT);
            UpdateSingleWarningBasedOnStatus(status.BackgroundColorCompliant, CaptionADAWarningType.BACKGROUND_COLOR);
            UpdateSingleWarningBasedOnStatus(status.BackgroundOpacityCompliant, CaptionADAWarningType.BACKGROUND_OPACITY);
            UpdateSingleWarningBasedOnStatus(status.FontColorCompliant, CaptionADAWarningType.FONT_COLOR);
            UpdateSingleWarningBasedOnStatus(status.FontFamilyCompliant, CaptionADAWarningType.FONT_TYPE);
            UpdateSingleWarningBasedOnStatus(status.FontSizeCompliant, CaptionADAWarningType.FONT_SIZE);
        }

        /// <summary>
        /// Keeps at most one entry per type. For example, two non-compliant font-size events in a
        /// row add FONT_SIZE only on the first, and a later compliant event removes it. A state
        /// that has not changed touches nothing, so it raises no notification.
        /// </summary>
        private void UpdateSingleWarningBasedOnStatus(bool compliant, CaptionADAWarningType warning)
        {
            bool containsWarning = Warnings.Contains(warning);
            if (compliant)
            {
                if (containsWarning)
                {
                    Warnings.Remove(warning);
                }
            }
            else
            {
                if (!containsWarning)
                {
                    Warnings.Add(warning);
                }
            }
        }

        #endregion

        #region Handy bindables

        /// <summary>
        /// True exactly when no warning is listed.
        /// </summary>
        public bool ADACompliant { get { return !Warnings.Any(); } }

        private bool _ADACaptionPopUpOpen;

        public bool ADACaptionPopUpOpen
        {
            get { return _ADACaptionPopUpOpen; }
            set 
            { 
                // The pop-up can open only while something is non-compliant: setting true with an
                // empty Warnings stores false. Once open, it is not closed here when the warnings
                // later clear.
                SetProperty(ref _ADACaptionPopUpOpen, 
                    value && !ADACompliant, nameof(ADACaptionPopUpOpen));
            }
        }

        #endregion
    }
}
