namespace WPFCommonFiles.CustomControls;

/// <summary>
/// Makes the conflict resolver for one import. Package downloads pass true first and forward
/// their always-replace choice second; manual imports pass false for it.
/// </summary>
public interface IImportConflictResolverFactory
{
    IImportConflictResolver Create(bool isPackageImport = false, bool alwaysReplace = false);
}
