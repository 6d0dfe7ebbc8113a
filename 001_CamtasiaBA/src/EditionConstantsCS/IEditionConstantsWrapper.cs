/*
 * Exposes the edition licensing flag behind an instance interface, allowing substitution.
 */
namespace EditionConstantsCS
{
  public interface IEditionConstantsWrapper
  {
    bool UseNalpeironLicensing();
  }
}
