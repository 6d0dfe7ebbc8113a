/*
 * Recognises theme files by a case-insensitive .camtheme extension and passes them to the theme
 * importer's asynchronous import. A new conflict resolver is created from the factory for each
 * command line, with both flags false, rather than one resolver being reused.
 */
using Camtasia.IoC;
using System;
using System.IO;
using Theming.ThemeActions;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.CustomControls;

namespace WPFCamtasia.CommandLine
{
    [Component]
    public class ThemeCommandLineHandler : ICommandLineHandler
    {
        private readonly IThemeImporter _themeImporter;
        private readonly IImportConflictResolverFactory _importConflictResolverFactory;

        public ThemeCommandLineHandler(IThemeImporter themeImporter, IImportConflictResolverFactory importConflictResolverFactory)
        {
            _themeImporter = themeImporter ?? throw new ArgumentNullException(nameof(themeImporter));
            _importConflictResolverFactory = importConflictResolverFactory ?? throw new ArgumentNullException(nameof(importConflictResolverFactory));
        }

        #region ICommandLineHandler

        public bool ShouldBringWindowToFront => true;

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            // The file name is lowercased before the extension is taken, so Deck.CAMTHEME also
            // matches.
            return Path.GetExtension(args.FileName.ToLower()) == ".camtheme";
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            // Nothing waits on the import, so this method returns before the theme has been
            // imported.
            _themeImporter.ImportThemeFileAsync(args.FileName, _importConflictResolverFactory.Create(false, false));
        }

        #endregion
    }
}
