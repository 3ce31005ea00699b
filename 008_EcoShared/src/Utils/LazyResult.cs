namespace Eco.Shared.Utils
{
    using System;
    using Eco.Shared.Localization;

    /// <summary>Whether a check passed; the message that says why not is only made when asked for.</summary>
    public struct LazyResult
    {
        readonly Func<LocString> message;

        LazyResult(bool success, Func<LocString> message) { this.Success = success; this.message = message; }

        public bool Success { get; }
        public LocString Message => this.message?.Invoke() ?? LocString.Empty;

        public static LazyResult Succeeded => new LazyResult(true, null);
        public static LazyResult Failed(Func<LocString> message) => new LazyResult(false, message);

        public static implicit operator bool(LazyResult result) => result.Success;
    }
}
