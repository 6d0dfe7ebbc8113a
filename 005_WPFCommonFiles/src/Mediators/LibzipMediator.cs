/*
 * Relays libzip import requests and default-library loading through events, so a caller needs no
 * reference to the handler. Events with no subscribers are skipped.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles.Mediators
{
    public class LibzipMediator : ILibzipMediator
    {
        public event EventHandler<ImportLibzipsEventArgs> ImportLibzipsRequested;
        public event EventHandler DefaultLibraryLoaded;

        public void RequestImportLibzips(IEnumerable<string> libzipFiles)
        {
            ImportLibzipsRequested?.Invoke(this, new ImportLibzipsEventArgs(libzipFiles));
        }

        /// <summary>
        /// Raises DefaultLibraryLoaded with empty arguments.
        /// </summary>
        public void RequestLoadDefaultLibrary()
        {
            DefaultLibraryLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
