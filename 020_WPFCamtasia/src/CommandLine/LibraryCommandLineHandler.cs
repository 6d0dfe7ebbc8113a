/*
 * Passes a library archive named on the command line to the libzip mediator as a one-element
 * array. It claims the args whenever LibraryHelper accepts the file's extension, whatever the
 * action flags.
 */
using System;
using WPFCamtasia.Library;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Mediators;

namespace WPFCamtasia.CommandLine
{
    public class LibraryCommandLineHandler : ICommandLineHandler
    {
        private readonly ILibzipMediator _libzipMediator;

        public LibraryCommandLineHandler(ILibzipMediator libzipMediator)
        {
            _libzipMediator = libzipMediator ?? throw new ArgumentNullException(nameof(libzipMediator));
        }

        public bool ShouldBringWindowToFront => true;

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            return LibraryHelper.HasValidLibzipExtension(args.FileName);
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            _libzipMediator.RequestImportLibzips(new[] {args.FileName});
        }
    }
}
