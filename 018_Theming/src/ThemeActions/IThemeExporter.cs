/*
 * Asynchronously exports themes to a named file. The second overload also reports progress as a
 * double.
 */
using Theming.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Theming.ThemeActions
{
    public interface IThemeExporter
    {
        Task ExportAsync(IEnumerable<ITheme> themes, string themeExportFileName);
        Task ExportAsync(IEnumerable<ITheme> themes, string themeExportFileName, IProgress<double> progress);
    }
}
