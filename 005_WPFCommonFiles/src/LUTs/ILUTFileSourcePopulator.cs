using System.Collections.Generic;

namespace WPFCommonFiles.LUTs
{
    public interface ILUTFileSourcePopulator
    {
        /// <summary>
        /// Returns a list of file sources for LUTs that exist in the user application data directory's LUT data folder that are not
        /// previously installed LUTs or obsolete LUTs.
        /// </summary>
        IEnumerable<LUTFileSource> PopulateUser();

        /// <summary>
        /// Returns a list of file sources for LUTs that exist in the user application data directory's LUT data folder.
        /// </summary>
        IEnumerable<LUTFileSource> PopulateAll();
    }
}
