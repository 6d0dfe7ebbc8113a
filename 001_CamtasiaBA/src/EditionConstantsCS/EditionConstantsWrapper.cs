/*
 * Returns the static edition licensing flag through the IEditionConstantsWrapper instance
 * interface.
 */
namespace EditionConstantsCS
{
  public class EditionConstantsWrapper : IEditionConstantsWrapper
  {
    public bool UseNalpeironLicensing()
    {
      return EditionConstants.UseNalpeironLicensing;
    }
  }
}
