namespace Eco.WebServer
{
    using System;
    using Eco.Shared.Localization;

    /// <summary>A failed web request, answered with <see cref="StatusCode"/> and the message.</summary>
    public class EcoWebServerError : Exception
    {
        public EcoWebServerError(LocString message, int statusCode) : base(message) { this.StatusCode = statusCode; }

        public int StatusCode { get; }
    }
}
