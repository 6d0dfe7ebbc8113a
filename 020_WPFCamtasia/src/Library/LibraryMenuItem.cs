/*
 * Describes one entry of a library menu that is tied to an asset and shown either as a header or
 * as a normal item, with its text held in StringVal.
 */
using WPFCommonControls.ViewModels;
using WPFCommonFiles.Library;
using System;
using System.Windows.Input;
using WPFCommonViewModel.Command;

namespace WPFCamtasia.Library
{
    public class LibraryMenuItem: HeaderSeparatorItemBase
    {
        /// <summary>
        /// Calls the basic constructor first, then adds a command that can always execute and
        /// passes this item to setSelectedLibrary, so the owner learns which entry was clicked.
        /// </summary>
        public LibraryMenuItem(AssetViewModel assetVM, Action<LibraryMenuItem> setSelectedLibrary, bool isHeader, string content, bool isCheckable): this(assetVM, isHeader, content)
        {
            IsCheckable = isCheckable;
            this.Command = new RelayCommand(() => setSelectedLibrary(this), delegate { return true; });
        }

        /// <summary>
        /// Used on its own, this constructor leaves Command null and IsCheckable false.
        /// </summary>
        public LibraryMenuItem(AssetViewModel assetVM, bool isHeader, string content)
        {
            AssetViewModel = assetVM;
            IsHeader = isHeader;
            StringVal = content;
        }

        public AssetViewModel AssetViewModel { get; private set; }

        public ICommand Command { get; set; }

        public bool IsCheckable { get; private set; }

        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                SetProperty(ref _IsChecked, value);
            }
        }

    }
}
