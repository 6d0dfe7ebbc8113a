using System.Collections.Generic;
using CamtasiaRecorder.Models;

namespace CamtasiaRecorder.Options
{
    /// <summary>
    /// The recorder's options by id, as the options repository loaded them. One instance is shared
    /// by everything that reads the options.
    /// </summary>
    public class RecorderOptions
    {
        private readonly Dictionary<string, IRecorderOption> _options = new Dictionary<string, IRecorderOption>();

        /// <summary>
        /// Throws for an id that was never set, so a missing option fails early.
        /// </summary>
        public RecorderOption<T> Get<T>(string id)
        {
            return (RecorderOption<T>)_options[id];
        }

        public void Set(IRecorderOption option)
        {
            _options[option.Id] = option;
        }

        public IEnumerable<IRecorderOption> All => _options.Values;
    }
}
