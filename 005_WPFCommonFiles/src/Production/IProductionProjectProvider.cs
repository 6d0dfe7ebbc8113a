/*
 * Supplies the project being produced and facts about it (JSON, dimensions, audio, captions, frame
 * rate, thumbnail), along with the parent window used during production. ProjectFrom,
 * MediaFilePath and SelectionRange are settable.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using ObsaDex.Luma;

namespace WPFCommonFiles.Production
{
    public interface IProductionProjectProvider
    {
        ProjectInternal Project();
        string ProductionProjectJson();
        bool VerifyCanProduceProject();
        Size ProjectDimensions();
        bool WarnForUnsupportedFeatures(ExportRoute route);
        bool HasAudio();
        bool HasCaptions();
        int ProjectFrameRate();
        BitmapSource ProjectThumbnail(Size size);
        Window ProductionParentWindow();
        void ShowProductionParentWindow();
        void HideProductionParentWindow();
        ProductionProjectFrom ProjectFrom { get; set; }
        string MediaFilePath { get; set; }
        /// <summary>
        /// A Tuple of two longs, read as Item1 and Item2.
        /// </summary>
        Tuple<long, long> SelectionRange { get; set; }
    }
}
