namespace Eco.Shared.Serialization
{
    using System;

    /// <summary>JSON reading for code that can't reference a JSON library itself; the server sets it at start.</summary>
    public static class JsonSerializeUtil
    {
        public static Func<string, Type, object> Deserialize { get; set; }
    }
}
