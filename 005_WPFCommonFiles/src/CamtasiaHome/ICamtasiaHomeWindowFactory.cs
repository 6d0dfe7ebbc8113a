/*
 * Declares one factory method that returns a new home window as an IWindow.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.CamtasiaHome
{
    public interface ICamtasiaHomeWindowFactory
    {
        IWindow CreateWindow();
    }
}
