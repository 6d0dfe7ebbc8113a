/*
 * View models for single entries in a preset list: one for an annotation stored as a single file,
 * and one for an effect stored as a folder holding its effect file. Each reads its file path once
 * at construction. Each offers a DeleteCommand that removes the item from disk and then raises
 * PresetableItemDeleted with that path, so the owning list can react. DeleteCommand can run only
 * while the path is non-empty.
 */
using System;
using System.Windows.Input;
using SystemInterface.IO;
using WPFCommonFiles;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Presets
{
    public class PresetableAnnotationViewModel : ViewModelBase, IPresetableItemViewModel
    {
        private readonly IFile _fileWrapper;
        private readonly string _filePath;
        private bool _shouldScrollIntoView;

        public PresetableAnnotationViewModel(IFile fileWrapper,
            Func<string> filePathFunc,
            bool isUserCreated, bool shouldScrollIntoView)
        {
            _fileWrapper = fileWrapper ?? throw new ArgumentNullException("fileWrapper");
            if (filePathFunc == null)
            {
                throw new ArgumentNullException("filePathFunc");
            }

            // The function is called once here, so later changes to whatever it reads do not reach
            // this item.
            _filePath = filePathFunc();
            IsUserCreated = isUserCreated;
            ShouldScrollIntoView = shouldScrollIntoView;

            DeleteCommand = new ActionCommand(Delete, () => !string.IsNullOrEmpty(_filePath));
        }

        private void Delete()
        {
            // Only the file is removed. The event is raised after the delete returns, so a delete
            // that throws raises no event.
            _fileWrapper.Delete(_filePath);

            var presetableItemDeletedEventArgs = new PresetableItemDeletedEventArgs(_filePath);
            PresetableItemDeleted?.Invoke(this, presetableItemDeletedEventArgs);
        }

        public ICommand DeleteCommand { get; }

        public event EventHandler<PresetableItemDeletedEventArgs> PresetableItemDeleted;
        public bool IsUserCreated { get; }

        public bool ShouldScrollIntoView
        {
            get => _shouldScrollIntoView;
            // Goes through SetProperty, unlike IsUserCreated, which is fixed at construction.
            set => SetProperty(ref _shouldScrollIntoView, value);
        }
    }

    public class PresetableEffectViewModel : ViewModelBase, IPresetableItemViewModel
    {
        private readonly IDirectory _directory;
        private readonly IEffectPathProvider _effectPathProvider;
        private readonly string _filePath;
        private bool _shouldScrollIntoView;

        public PresetableEffectViewModel(IDirectory directory,
            IEffectPathProvider effectPathProvider,
            Func<string> getFilePath,
            bool isUserCreated, bool shouldScrollIntoView)
        {
            _directory = directory ?? throw new ArgumentNullException("directory");
            _effectPathProvider = effectPathProvider ?? throw new ArgumentNullException("effectPathProvider");
            if (getFilePath == null)
            {
                throw new ArgumentNullException("getFilePath");
            }

            _filePath = getFilePath();
            IsUserCreated = isUserCreated;
            ShouldScrollIntoView = shouldScrollIntoView;

            DeleteCommand = new ActionCommand(Delete, () => !string.IsNullOrEmpty(_filePath));
        }

        private void Delete()
        {
            // Deletes the whole folder holding the effect file, recursively: for
            // "Effects\Blur\effect.json", the "Effects\Blur" folder and everything in it are
            // removed.
            _directory.Delete(_effectPathProvider.GetEffectSubfolderPath(_filePath), true);
            var presetableItemDeletedEventArgs = new PresetableItemDeletedEventArgs(_filePath);
            // The event carries the file path, not the deleted folder's path, the same value the
            // annotation variant passes.
            PresetableItemDeleted?.Invoke(this, presetableItemDeletedEventArgs);
        }

        public ICommand DeleteCommand { get; }

        public event EventHandler<PresetableItemDeletedEventArgs> PresetableItemDeleted;
        public bool IsUserCreated { get; }

        public bool ShouldScrollIntoView
        {
            get => _shouldScrollIntoView;
            set => SetProperty(ref _shouldScrollIntoView, value);
        }
    }
}
