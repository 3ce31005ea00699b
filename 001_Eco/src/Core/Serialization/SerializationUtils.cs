namespace Eco.Core.Serialization
{
    using Newtonsoft.Json;

    /// <summary>JSON forms of objects sent outside the server.</summary>
    public static class SerializationUtils
    {
        /// <summary>The object's public properties as plain JSON, with their C# names and no type info.</summary>
        public static string SerializeRawJson(object obj) => JsonConvert.SerializeObject(obj);

        /// <summary>The object as JSON, indented when asked.</summary>
        public static string SerializeJson(object obj, bool indented) => JsonConvert.SerializeObject(obj, indented ? Formatting.Indented : Formatting.None);
    }
}
