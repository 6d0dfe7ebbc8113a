/*
 * Holds IToolOrderData, with Load and Update calls and a ToolOrderLoaded event.
 */
using System;

namespace WPFCommonFiles.Tools;

public interface IToolOrderRepository
{
    IToolOrderData ToolOrderData { get; }
    void Load();
    void Update();
    event EventHandler ToolOrderLoaded;
}
