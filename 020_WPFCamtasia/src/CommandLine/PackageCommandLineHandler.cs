/*
 * Imports a package file named on the command line through the package importer. It claims any
 * file whose extension is .campackage in any letter case, regardless of the action flags.
 */
using System;
using WPFCamtasia.Packaging;
using WPFCommonFiles.CommandLine;

namespace WPFCamtasia.CommandLine
{
    public class PackageCommandLineHandler : ICommandLineHandler
    {
        private readonly IPackageImporter _packageImporter;

        public PackageCommandLineHandler(IPackageImporter packageImporter)
        {
            _packageImporter = packageImporter ?? throw new ArgumentNullException(nameof(packageImporter));
        }

        public bool ShouldBringWindowToFront => true;

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            return System.IO.Path.GetExtension(args.FileName).ToLower() == ".campackage";
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            _packageImporter.ImportAsync(args.FileName);
        }
    }
}
