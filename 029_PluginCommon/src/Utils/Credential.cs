namespace PluginCommon.Utils
{
    /// <summary>
    /// A credential stored under an application name.
    /// </summary>
    public class Credential
    {
        public string ApplicationName { get; set; }
    }
}
