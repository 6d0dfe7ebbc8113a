/*
 * Finds the background video files under the application's media resource folder and pairs each
 * one with the color names and values that the bridge gate reports for it. File discovery keeps
 * only names known to BridgeBackgroundFileMap and orders them with BridgeBackgroundComparer. The
 * resulting list is built on the first GetBackgrounds call and reused on every later call.
 */
using System.IO;
using System.Windows.Media;
using SystemInterface.IO;

namespace WPFCommonFiles.Bridge
{
    public class BridgeBackgroundsRetriever : IBridgeBackgroundsRetriever
    {
        private const string _tscshadervidExt = "*.tscshadervid";
        private const string _backgroundsDirectoryName = "backgrounds";
        private readonly IDirectory _directory;
        private readonly InteropDependencies.ApplicationInfo.IProgramInfoGate _programInfoGate;
        private readonly InteropDependencies.Bridge.IBridgeGate _bridgeGate;
        /// <summary>
        /// Built once by GetBridgeBackgrounds on first access. Later calls get the same list, so
        /// files added to or removed from disk after that are not seen by this instance.
        /// </summary>
        private readonly Lazy<IEnumerable<BridgeBackground>> _backgrounds;

        public BridgeBackgroundsRetriever(IDirectory directory,
                                          InteropDependencies.ApplicationInfo.IProgramInfoGate programInfoGate,
                                          InteropDependencies.Bridge.IBridgeGate bridgeGate)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _backgrounds = new Lazy<IEnumerable<BridgeBackground>>(GetBridgeBackgrounds);
        }

        public IEnumerable<BridgeBackground> GetBackgrounds()
        {
            return _backgrounds.Value;
        }

        private IEnumerable<BridgeBackground> GetBridgeBackgrounds()
        {
            var paths = GetBackgroundFiles();

            var backgrounds = new List<BridgeBackground>();
            foreach (var path in paths)
            {
                var colors = new List<(string Name, Color Value)>();
                // The gate is queried once per file, and each name and color pair is copied into a
                // list owned by that background.
                foreach (var (name, value) in _bridgeGate.GetBackgroundColorNamesAndValues(path))
                {
                    colors.Add((name, value));
                }

                backgrounds.Add(new(path, colors));
            }
            return backgrounds;
        }

        private IEnumerable<string> GetBackgroundFiles()
        {
            var mediaFolder = _programInfoGate.GetCamtasiaMediaResourceFolder();
            // When the media folder is missing, the result is empty and the gate is never queried.
            if (!_directory.Exists(mediaFolder))
            {
                return [];
            }
            var quickstartsFolder = Path.Combine(mediaFolder, _backgroundsDirectoryName);
            var comparer = new BridgeBackgroundComparer();
            // Unknown files are filtered out before sorting. The query is lazy and only runs when
            // GetBridgeBackgrounds enumerates it.
            return _directory.GetFiles(quickstartsFolder, _tscshadervidExt)
                .Where(f => BridgeBackgroundFileMap.IsBackgoundInMap(f))
                .OrderBy(f => f, comparer);
        }
    }
}
