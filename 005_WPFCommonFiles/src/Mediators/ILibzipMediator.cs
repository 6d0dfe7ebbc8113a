/*
 * Carries libzip import requests and default-library loading through request methods and matching
 * events; the libzip paths travel in ImportLibzipsEventArgs.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles.Mediators
{
    public interface ILibzipMediator
    {
        void RequestImportLibzips(IEnumerable<string> libzipFiles);

        void RequestLoadDefaultLibrary();

        event EventHandler<ImportLibzipsEventArgs> ImportLibzipsRequested;

        event EventHandler DefaultLibraryLoaded;
    }
}
