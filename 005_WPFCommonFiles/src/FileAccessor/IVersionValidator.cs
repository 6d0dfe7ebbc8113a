/*
 * Checks a version against a valid one. Because T is contravariant, a validator of a base type can
 * stand in for one of a derived type.
 */
namespace WPFCommonFiles.FileAccessor
{
    public interface IVersionValidator<in T>
    {
        void Validate(T validVersion, T versionToValidate);
    }
}
