/*
 * Round-trips an object of type T to and from a string.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface ISerializer<T>
    {
        string Serialize(T dataObject);
        T Deserialize(string jsonData);
    }
}
