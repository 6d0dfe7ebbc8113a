/*
 * Builds the header text from a selection event. The raw title is kept in MediaName, and a
 * converter turns the title, media type and stream tag into a display name. A blank result falls
 * back to a callout's UI name or to the media type's enum name. When several items are selected, a
 * localized suffix is appended.
 */
using InteropDependencies.Media;
using InteropDependencies.PropertiesPanel;
using NeverTranslateNS;
using WPFCommonFiles.Converters;
using WPFCommonFiles.Helpers;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using BasicEventArgs = WPFCommonFiles.BasicEventArgs;

namespace WPFPropertiesPanel.ViewModel
{
    public class HeaderTitleViewModel : ViewModelBase, IHeaderTitleViewModel
    {
        private string           _headerTitle;
        private string           _mediaName;

        public string HeaderTitle
        {
            get { return _headerTitle; }
            set { SetProperty(ref _headerTitle, value);  }
        }

        public string MediaName
        {
            get { return _mediaName; }
            set { SetProperty(ref _mediaName, value); }
        }

        public void UpdateHeaderTitle(BasicEventArgs args, bool multiSelect)
        {
            MediaName = args.HeaderTitle;
            var name = (string) new FilePathConverter().Convert(new object[]
                {args.HeaderTitle, args.HeaderMediaType, args.HeaderStreamTag}, null, null, null);

            // Null, empty or whitespace-only converter output triggers the fallback. Callouts look
            // up a name by their callout type, and every other media type uses its enum name, such
            // as the member name itself.
            if (string.IsNullOrWhiteSpace(name))
            {
                name = args.HeaderMediaType == MediaTypes.Callout
                    ? CalloutUINameProvider.GetCalloutUIName(args.CalloutType)
                    : args.HeaderMediaType.ToString();
            }

            // This runs before the suffix is added, so a multi-select sets HeaderTitle twice:
            // first to the bare name, then to the name plus a space and the suffix.
            HeaderTitle = name;

            if (multiSelect)
            {
                HeaderTitle = HeaderTitle + NeverTranslateClass.NeverTranslate(" ") + Resources.IDS_AndOthers;
            }
        }
    }
}
