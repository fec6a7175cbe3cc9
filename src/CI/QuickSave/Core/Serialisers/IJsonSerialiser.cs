/*
 * Declares generic conversion of a value to JSON text and back.
 */
namespace CI.QuickSave.Core.Serialisers
{
    public interface IJsonSerialiser
    {
        string Serialise<T>(T value);
        T Deserialise<T>(string json);
    }
}
