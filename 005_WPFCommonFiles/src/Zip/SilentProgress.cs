using System;

namespace SharedManagedTypes.Zip
{
    /// <summary>
    /// A progress sink that drops every report, for unzipping that shows no progress (the library
    /// packages unpacked at startup).
    /// </summary>
    public class SilentProgress : IProgress<double>
    {
        public void Report(double value)
        {
        }
    }
}
