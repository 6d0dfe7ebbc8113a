/*
 * Contract between the editing dimensions dialog and its host. It covers canvas size limits,
 * reading and changing the dimensions and background color, and an event that asks for the dialog
 * to be shown.
 */
using System;
using System.Windows;

namespace WPFCommonFiles.Interfaces
{
    public interface IEditingDimensionsDlg
    {
        int MinimumCanvasDimension { get; }
        int MaximumCanvasDimension { get; }

        void OnChangeDimensions(int width, int height);
        Size GetCurrentDimensions();
        Size GetEditingDimensionsCapped1080P();
        bool GetCanvasMediaBounds(ref int width, ref int height);
        void OnChangeColor(int r, int g, int b);
        bool GetBackgroundColor(ref int r, ref int g, ref int b);

        event EventHandler<EditingDimensionsDlgArgs> ShowEditingDimensionsDlg;
    }
}
