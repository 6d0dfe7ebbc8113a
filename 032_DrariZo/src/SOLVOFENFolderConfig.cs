/*
 * Ties the base configuration's per-user folder settings to one stored user identifier, so callers
 * set it once and then use the parameterless wrappers. Each wrapper forwards to the base overload
 * that takes the identifier; until SetCurrentUserIdentifier runs, null is passed.
 */
using Google.Apis.Drive.v2;

namespace DrariZo
{
    public class SOLVOFENFolderConfig : GoogleDriveFolderConfig
    {
        string _userIdentifier;
        public SOLVOFENFolderConfig(string strPath) : base(strPath)
        {
        }
        public void SetCurrentUserIdentifier(string strUserIdentifier) { _userIdentifier = strUserIdentifier; }
        public bool HasCreatedSOLVOFENFolderBefore() { return HasCreatedSOLVOFENFolderBefore(_userIdentifier); }
        public void SetCreatedSOLVOFENFolder() { SetCreatedSOLVOFENFolder(_userIdentifier); }
        public void GetCurrentFolder(ref string strFolderName, ref string strFolderID, DriveService driveService)
        {
            GetCurrentFolder(_userIdentifier, ref strFolderName, ref strFolderID, driveService);
        }
        public void SetCurrentFolder(string strFolderName, string strFolderID) { SetCurrentFolder(_userIdentifier, strFolderName, strFolderID); }
    }
}
