/*
 * Imports media through a command or a direct call that tags each batch with an import origin and
 * source, returns a string sequence and has MediaImported as its event. CanImportFile lets callers
 * check a path first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies.Analytics;

namespace WPFCommonFiles.MediaBin
{
    public interface IMediaImporter
    {
        ICommand ImportMediaFromFileCommand { get;  }

        IEnumerable<string> ImportFiles(IEnumerable<string> files,
                                        ImportOrigin importOrigin,
                                        ImportSource importSource);

        bool CanImportFile(string filePath);

        event EventHandler<MediaImportedEventArgs> MediaImported;
    }
}
