using System;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Raised by the engine when a team library asset was dropped onto the project.
    /// </summary>
    public class DropFromTeamAssetEventArgs : EventArgs
    {
        public string FilePath { get; set; }

        public string Hash { get; set; }

        public string Identifier { get; set; }
    }
}
