/*
 * Immutable view model for one selectable media color. It holds the Color, a localized display
 * name and a pattern image URI, which may be null.
 */
using System;
using System.Windows;
using System.Windows.Media;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.MediaColor
{
    public class MediaColorOption : ViewModelBase
    {
        public MediaColorOption(Color color, string displayName, Uri colorPattern)
        {
            Color = color;
            DisplayName = displayName;
            ColorPattern = colorPattern;
        }

        public Color Color { get; }

        public string DisplayName { get; }

        public Uri ColorPattern { get; }

    }
}
