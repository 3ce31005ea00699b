namespace Eco.Core.Tests
{
    using System;

    /// <summary>Puts a chat command into the integration-test set that test mode runs.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CITestAttribute : Attribute
    {
        public CITestAttribute(bool needsClient = false) => this.NeedsClient = needsClient;

        /// <summary>Whether the test needs a connected game client, and so runs only with -clientActive.</summary>
        public bool NeedsClient { get; }
    }
}
