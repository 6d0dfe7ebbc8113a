/*
 * Pairs Request methods for valid dimensions, bitrate, embed dimensions, caption area proportion
 * and controller height with Update events of matching names. Each request takes encoding inputs
 * such as H.264 level, size, frame rate or output theme. The interface also offers a check for
 * switching H.264 level, a bundled UI update, events for UI initialisation and update requests, an
 * image-file browse that returns a string, and a learn-more launcher.
 */
using System;

namespace InteropDependencies.Nuevo
{
    public interface INuevo
    {
        event EventHandler<InitNuevoUIEventArgs> InitNuevoUI;
        event EventHandler<RequestNuevoUIUpdateEventArgs> RequestNuevoUIUpdate;
        event EventHandler<UpdateValidDimensionsEventArgs> UpdateValidDimensions;
        event EventHandler<UpdateValidBitrateEventArgs> UpdateValidBitrate;
        event EventHandler<UpdateValidDimensionsEventArgs> UpdateValidEmbedDimensions;
        event EventHandler<UpdateCaptionBarAreaProportionEventArgs> UpdateCaptionBarAreaProportion;
        event EventHandler<UpdateControllerHeightEventArgs> UpdateControllerHeight;

        void BundleUIUpdate(NuevoValueBundle bundle);

        bool CanSwitchToH264Level(H264Level eLevel, Int32 nWidth, Int32 nHeight, Int32 nFrameRate, Int32 nBitrate);
        void RequestValidDimensions(H264Level eLevel, Int32 nWidth, Int32 nHeight, Int32 nFrameRate);
        void RequestValidBitrate(H264Level eLevel);
        void RequestValidEmbedDimensions(Int32 videoWidth, Int32 videoHeight);
        void RequestCaptionAreaProportion(Int32 videoWidth, Int32 videoHeight);
        void RequestControllerHeight(NuevoOutputTheme eTheme);

        string BrowseForImageFile();

        void LaunchHostedSmartPlayerLearnMore();
    }
}
