using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using WPFCamtasia.ImportPowerPoint.PowerPointAbstractions;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    /// <summary>
    /// A presentation opened through the editor's PowerPoint application and each slide exported as
    /// the import handler does (the handler itself sets WPF's wait cursor): one image per slide, 1080
    /// pixels high and as wide as the slide's aspect gives.
    /// </summary>
    public class PowerPointImportTests
    {
        private const string P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        private const string R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        [Fact]
        public void EachSlideIsExportedAsAnImageOfTheSlidesAspect()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var deck = Path.Combine(folder, "deck.pptx");
            using (var package = ZipFile.Open(deck, ZipArchiveMode.Create))
            {
                Write(package, "ppt/presentation.xml", $"<p:presentation xmlns:p=\"{P}\" xmlns:r=\"{R}\"><p:sldIdLst><p:sldId id=\"256\" r:id=\"rId2\"/></p:sldIdLst><p:sldSz cx=\"12192000\" cy=\"6858000\"/></p:presentation>");
                Write(package, "ppt/_rels/presentation.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId2\" Target=\"slides/slide1.xml\"/></Relationships>");
                Write(package, "ppt/slides/slide1.xml", $"<p:sld xmlns:p=\"{P}\"><p:cSld><p:spTree/></p:cSld></p:sld>");
            }

            var presentation = new PowerPointApplication().OpenPresentation(deck);
            var slide = presentation.Slides.Single();
            var image = Path.Combine(folder, "1-deck.png");
            slide.Export(image, "png", (int)(presentation.AspectRatio * 1080), 1080);
            presentation.Close();

            var header = File.ReadAllBytes(image).Take(24).ToArray();
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, header.Take(4));
            Assert.Equal(1920, BigEndian(header, 16));
            Assert.Equal(1080, BigEndian(header, 20));
        }

        private static void Write(ZipArchive package, string part, string xml)
        {
            using var writer = new StreamWriter(package.CreateEntry(part).Open());
            writer.Write(xml);
        }

        private static int BigEndian(byte[] bytes, int offset) => (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
    }
}
