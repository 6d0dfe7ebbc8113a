namespace WPFPropertiesPanel.QuickProperties
{
    using System;

    using InteropDependencies.ExternalWebAccess;
    using InteropDependencies.QuickProperties;
    using WPFCommonFiles.Interfaces;
    using WPFSharedFiles;
    using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;

    /// <summary>
    /// Launches the quick property editor
    /// </summary>
    public class QuickPropertyEditorLauncher : IQuickPropertyEditorLauncher
    {
        #region Private members

        private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IQuickPropertyLinkingService _quickPropertyLinkingService;
        private readonly IUrlLauncherGate _urlLauncherGate;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertyEditorLauncher" /> class.
        /// </summary>
        /// <param name="reusableDialogWrapper">The dialog wrapper.</param>
        /// <param name="applicationMainWindowWrapper">The main window wrapper.</param>
        /// <param name="quickPropertiesGate">The quick properties gate.</param>
        /// <param name="quickPropertyViewModelCreator">The quick view creator.</param>
        /// <param name="quickPropertyLinkingService">The quick property linking service.</param>
        /// <param name="urlLauncherGate">The URL launcher gate.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the reusable dialog wrapper is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the application main window wrapper is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the quick properties gate is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the quick view creator is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the quick property linking service is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the URL launcher gate is null.
        /// </exception>
        public QuickPropertyEditorLauncher(IReusableDialogWrapper reusableDialogWrapper,
            IApplicationMainWindowWrapper applicationMainWindowWrapper,
            IQuickProperties quickPropertiesGate,
            IQuickPropertyViewModelCreator quickPropertyViewModelCreator,
            IQuickPropertyLinkingService quickPropertyLinkingService,
            IUrlLauncherGate urlLauncherGate)
        {
            // Every dependency is required, because Launch uses all of them and has no fallback.
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
            _quickPropertyLinkingService = quickPropertyLinkingService ?? throw new ArgumentNullException(nameof(quickPropertyLinkingService));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        }

        /// <summary>
        /// Launches this instance.
        /// </summary>
        public void Launch()
        {
            // A new view model is built on each launch, so the lists are loaded fresh from the
            // current selection and unsaved edits from an earlier dialog are discarded.
            var viewModel = new QuickPropertyEditorViewModel(_quickPropertiesGate,
                _quickPropertyViewModelCreator,
                _quickPropertyLinkingService,
                _urlLauncherGate);
            // The content takes the view model as its DataContext.
            var content = new QuickPropertyEditorContent(viewModel);

            // Modal and owned by the main window, so the call returns only after the dialog
            // closes. Saving is done inside the view model, not here.
            _reusableDialogWrapper.ShowModal(content, _applicationMainWindowWrapper.Window, false);
        }
    }
}
