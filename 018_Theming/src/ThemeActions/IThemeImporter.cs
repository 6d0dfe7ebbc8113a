/*
 * Asynchronously imports one or many theme files, resolving conflicts through the given resolver,
 * and raises success or failure events. The silent variant reports progress and returns a bool
 * instead.
 */
using WPFCommonFiles.CustomControls;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Theming.ThemeActions
{
    public interface IThemeImporter
    {
        event EventHandler<ThemeImportEventArgs> ImportFailed;
        event EventHandler<ThemeImportEventArgs> ImportSucceeded;
        Task ImportThemeFilesAsync(IEnumerable<string> camthemeFiles, IImportConflictResolver importConflictResolver);
        Task ImportThemeFileAsync(string camthemeFile, IImportConflictResolver importConflictResolver);
        Task<bool> ImportThemeFileSilentlyAsync(string camthemeFile, IImportConflictResolver importConflictResolver, IProgress<double> progress);
    }
}
