namespace ObsaDex.Api.PresentationApi
{
    /// <summary>
    /// Sent and read by name. Zero names no kind, so media whose type is missing is no image.
    /// </summary>
    public enum MediaContentType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Image")]
        Image = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Audio")]
        Audio = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Video")]
        Video = 3,
    }
}
