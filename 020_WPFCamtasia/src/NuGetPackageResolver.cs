using Identity.Product.Services.Model;

namespace WPFCamtasia
{
    /// <summary>
    /// This class is meant to get past a quirk in the Camtasia build.  Because this class contains
    /// references to types in the Identity.Product.Services.Model namespace, the InteropFeatureSwitch
    /// assembly will get copied to the build output folder.  Exiting the class as 'public' also ensures
    /// that the compiler will not optimize out our references to InteropFeatureSwitch.
    /// </summary>
    public class NuGetPackageResolver
    {
        /// <summary>
        /// The created object is discarded; the line matters only for the type reference it keeps,
        /// so it must not be removed as unused.
        /// </summary>
        public NuGetPackageResolver()
        {
            // Referencing this type in InteropFeatureSwitch is necessary to ensure the Nuget
            // package InteropFeatureSwitch gets referenced and copied into the build output folder.
            var temp = new ContentData();
        }
    }
}
