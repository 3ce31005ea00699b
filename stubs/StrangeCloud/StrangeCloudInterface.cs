// Stand-in for the cloud sign-in client's state. Offline: nobody signs in, so no user is set.
namespace StrangeCloud.Service.Client
{
    /// <summary>Who is signed in to the cloud service, if anyone.</summary>
    public static class StrangeCloudInterface
    {
        /// <summary>The signed-in user, or null when offline.</summary>
        public static StrangeUser StrangeUser { get; internal set; }

        /// <summary>Whether a user is signed in.</summary>
        public static bool Authenticated => StrangeUser != null;
    }
}
