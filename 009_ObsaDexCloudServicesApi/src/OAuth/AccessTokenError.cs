namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// Error categories a token server can return; NotSet is the default when the server names
    /// none.
    /// </summary>
    public enum AccessTokenError
    {
        /// <summary>
        /// Value indicating that the token server did not specify the error.
        /// </summary>
        NotSet,
        InvalidRequest,
        InvalidClient,
        InvalidGrant,
    }
}
