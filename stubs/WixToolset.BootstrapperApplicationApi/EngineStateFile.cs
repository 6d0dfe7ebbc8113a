// Stand-in for the WiX Burn engine: what it applied, kept between runs in a state file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// The machine as the engine left it: the installed bundle version and the state of each package
    /// and MSI feature, in EngineState.xml under the folder that INSTALLER_ENGINE_STATE_FOLDER names
    /// (by default %LocalAppData%\InstallerEngine). Apply writes it; detect reads it back; no file is
    /// a clean machine.
    /// </summary>
    internal static class EngineStateFile
    {
        internal const string FolderVariable = "INSTALLER_ENGINE_STATE_FOLDER";

        private const string FileName = "EngineState.xml";

        internal static string DefaultFolder()
        {
            var folder = Environment.GetEnvironmentVariable(FolderVariable);
            return string.IsNullOrEmpty(folder)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "InstallerEngine")
                : folder;
        }

        /// <summary>
        /// Replaces the package and feature states with those kept in the folder and returns the
        /// installed version, or null.
        /// </summary>
        internal static string Read<TPackage, TFeature>(string folder, IDictionary<string, TPackage> packages, IDictionary<string, TFeature> features)
            where TPackage : struct, Enum
            where TFeature : struct, Enum
        {
            packages.Clear();
            features.Clear();
            var path = Path.Combine(folder, FileName);
            if (!File.Exists(path))
            {
                return null;
            }

            var root = XDocument.Load(path).Root;
            foreach (var package in root.Elements("Package"))
            {
                packages[(string)package.Attribute("Id")] = Enum.Parse<TPackage>((string)package.Attribute("State"));
            }

            foreach (var feature in root.Elements("Feature"))
            {
                features[(string)feature.Attribute("Id")] = Enum.Parse<TFeature>((string)feature.Attribute("State"));
            }

            return (string)root.Attribute("Version");
        }

        internal static void Write<TPackage, TFeature>(string folder, string version, IDictionary<string, TPackage> packages, IDictionary<string, TFeature> features)
        {
            Directory.CreateDirectory(folder);
            new XDocument(new XElement("EngineState",
                version == null ? null : new XAttribute("Version", version),
                packages.Select(p => new XElement("Package", new XAttribute("Id", p.Key), new XAttribute("State", p.Value))),
                features.Select(f => new XElement("Feature", new XAttribute("Id", f.Key), new XAttribute("State", f.Value)))))
                .Save(Path.Combine(folder, FileName));
        }
    }
}
