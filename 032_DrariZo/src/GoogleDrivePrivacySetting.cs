/// <summary>
/// Five privacy levels, ranging from public through domain-scoped to private.
/// </summary>
public enum GoogleDrivePrivacySetting
{
    GOOGLEDRIVE_Public, GOOGLEDRIVE_PublicWithLink, GOOGLEDRIVE_Domain, GOOGLEDRIVE_DomainWithLink, GOOGLEDRIVE_Private
}
