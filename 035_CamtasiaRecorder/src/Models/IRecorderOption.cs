namespace CamtasiaRecorder.Models
{
    /// <summary>
    /// One recorder option, whatever the type of its value.
    /// </summary>
    public interface IRecorderOption
    {
        string Id { get; set; }
        object Value { get; set; }
        object DefaultValue { get; set; }
        IRecorderOption Clone();
    }
}
