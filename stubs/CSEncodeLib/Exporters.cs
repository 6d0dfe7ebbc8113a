// Stand-in for the native encoder's exporters: each holds its project, output path and settings
// and the range it is told to export; it encodes nothing.
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma
{
    public abstract class EncoderExporter : IExporter
    {
        protected EncoderExporter(ProjectInternal project, string outputFilePath)
        {
            Project = project;
            OutputFilePath = outputFilePath;
        }

        public ProjectInternal Project { get; }
        public string OutputFilePath { get; }
        public Tuple<long, long> Range { get; private set; }

        public void SetRangeToExport(long start, long end) => Range = Tuple.Create(start, end);

        public HandleRef GetInterfaceCPtr() => new HandleRef(this, IntPtr.Zero);

        public void Dispose() { }
    }

    public class MP4Exporter : EncoderExporter
    {
        public MP4Exporter(ProjectInternal project, string outputFilePath, MP4ExporterSettings settings, RenderOptions renderOptions, SimpleVSTLibrary vstLibrary)
            : base(project, outputFilePath) { }
    }

    public class WebmExporter : EncoderExporter
    {
        public WebmExporter(ProjectInternal project, string outputFilePath, WebmExporterSettings settings, RenderOptions renderOptions, SimpleVSTLibrary vstLibrary)
            : base(project, outputFilePath) { }
    }

    public class GIFExporter : EncoderExporter
    {
        public GIFExporter(ProjectInternal project, string outputFilePath, GIFExporterSettings settings, RenderOptions renderOptions)
            : base(project, outputFilePath) { }
    }

    public class M4AExporter : EncoderExporter
    {
        public M4AExporter(ProjectInternal project, string outputFilePath, M4AExporterSettings settings, SimpleVSTLibrary vstLibrary)
            : base(project, outputFilePath) { }
    }

    public class WAVExporter : EncoderExporter
    {
        public WAVExporter(ProjectInternal project, string outputFilePath, WAVExporterSettings settings)
            : base(project, outputFilePath) { }
    }
}
