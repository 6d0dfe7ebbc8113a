/*
 * Compile-time defaults for the media bin: Recent sort, List view and Ascending direction. Const
 * values are copied into the code that uses them when that code is built.
 */
using System.ComponentModel;
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.MediaBin
{
    public static class MediaBinDefines
    {
        public const MediaBinSortType DefaultMediaBinSortType = MediaBinSortType.Recent;
        public const MediaBinViewType DefaultMediaBinView = MediaBinViewType.List;
        public const ListSortDirection DefaultSortDirection = ListSortDirection.Ascending;
    }
}
