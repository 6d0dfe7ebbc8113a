/*
 * Declares the contracts shared by the Drive code: progress reporting with a cancel query, turning
 * a Credential into a string and back, and a named string store that WinCred backs with Windows
 * generic credentials. It also declares a privacy-setting enumeration.
 */
using System;
using System.Net.Sockets;
using System.Net.Http;
using System.Security.Principal;
using System.IO;
using Google;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Drive.v2;
using Google.Apis.Drive.v2.Data;
using IData = Google.Apis.Drive.v2.Data;
using Google.Apis.Upload;
using Google.Apis.Util.Store;
using Google.Apis.Services;
using File = Google.Apis.Drive.v2.Data.File;
using Newtonsoft.Json;

namespace DrariZo
{
    public interface IProgress
    {
        void SetProgress(double dPercent);
        bool GetCanceled();
    }
	public interface ICredentialSerializer
	{
		string Serialize(Credential credential);
		Credential Deserialize(string jsonData);
	}
    public interface IWinCred
    {
		bool CredDelete(string name);
		string CredRead(string name);
		bool CredWrite(string name, string value);
        string UserCredName(string company, string product, string feature, string version);
    }
    /// <summary>
    /// Values run from 0 in declaration order, so GOOGLEDRIVE_Unknown is 6.
    /// </summary>
    public enum GoogleDrivePrivacySetting { GOOGLEDRIVE_Public = 0, GOOGLEDRIVE_PublicWithLink, GOOGLEDRIVE_Domain, GOOGLEDRIVE_DomainWithLink, GOOGLEDRIVE_Private, GOOGLEDRIVE_PrivateWithLink, GOOGLEDRIVE_Unknown }
}
