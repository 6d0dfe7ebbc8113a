// Stand-in for the PowerPoint interop: an open presentation, read from its .pptx package.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// A presentation read at once from a .pptx package: the slide size (ppt/presentation.xml) and
    /// the slides in show order (their ids, followed through the package relationships).
    /// </summary>
    public class Presentation
    {
        internal static readonly XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        internal static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
        private static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private static readonly XNamespace Relationships = "http://schemas.openxmlformats.org/package/2006/relationships";

        // Sizes in the package are in EMU; 12700 EMU make a point.
        private const float EmuPerPoint = 12700f;

        internal Presentation(string fileName)
        {
            using (var package = ZipFile.OpenRead(fileName))
            {
                var presentation = Load(package, "ppt/presentation.xml");
                var size = presentation.Root.Element(P + "sldSz");
                PageSetup = new PageSetup(((long?)size?.Attribute("cx") ?? 0) / EmuPerPoint, ((long?)size?.Attribute("cy") ?? 0) / EmuPerPoint);

                var targets = Load(package, "ppt/_rels/presentation.xml.rels").Root.Elements(Relationships + "Relationship")
                    .ToDictionary(r => (string)r.Attribute("Id"), r => (string)r.Attribute("Target"));
                var slides = new List<Slide>();
                foreach (var slideId in presentation.Root.Element(P + "sldIdLst")?.Elements(P + "sldId") ?? Enumerable.Empty<XElement>())
                {
                    var target = targets[(string)slideId.Attribute(R + "id")];
                    var part = target.StartsWith("/") ? target.Substring(1) : "ppt/" + target;
                    slides.Add(new Slide(slides.Count + 1, Load(package, part).Root.Element(P + "cSld")?.Element(P + "spTree")));
                }

                Slides = new Slides(slides);
            }
        }

        public PageSetup PageSetup { get; }

        public Slides Slides { get; }

        /// <summary>
        /// Nothing is held open after reading, so there is nothing to release.
        /// </summary>
        public void Close()
        {
        }

        private static XDocument Load(ZipArchive package, string part)
        {
            var entry = package.GetEntry(part) ?? throw new InvalidDataException($"The presentation has no part {part}.");
            using (var stream = entry.Open())
            {
                return XDocument.Load(stream);
            }
        }
    }
}
