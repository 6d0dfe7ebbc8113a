/*
 * Turns a DragDataInfo into a string and parses such a string back into a DragDataInfo.
 */
using System;
using InteropDependencies;
using InteropDependencies.Animations;
using InteropDependencies.Media;
using Object = System.Object;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Drags
{
    public interface IDragDataSerializer
    {
        DragDataInfo Deserialize(string dragData);
        string Serialize(DragDataInfo draggingDataInfo);
    }
}
