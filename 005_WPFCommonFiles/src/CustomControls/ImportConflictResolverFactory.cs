using System;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.CustomControls;

/// <summary>
/// A package download whose user chose to always replace gets the resolver that replaces without
/// asking; every other import asks the user, under the heading of its kind of import.
/// </summary>
public class ImportConflictResolverFactory : IImportConflictResolverFactory
{
    private readonly IReusableDialogWrapper _reusableDialogWrapper;

    public ImportConflictResolverFactory(IReusableDialogWrapper reusableDialogWrapper)
    {
        _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
    }

    public IImportConflictResolver Create(bool isPackageImport = false, bool alwaysReplace = false)
    {
        if (isPackageImport && alwaysReplace)
        {
            return new AlwaysReplaceImportConflictResolver();
        }
        return new ImportConflictResolver(_reusableDialogWrapper, isPackageImport ? WPFElementsRes.Properties.Resources.IDS_Import_Package : WPFElementsRes.Properties.Resources.IDS_Import);
    }
}
