// Stand-in for the cloud sign-in client's stored login. It stores nothing (offline), so
// forgetting only signs out whoever is signed in.
namespace StrangeCloud.Service.Client
{
    using System.Threading.Tasks;

    /// <summary>The login details kept for the next start.</summary>
    public static class StrangeCloudLogin
    {
        /// <summary>Forgets the stored login details and signs out.</summary>
        public static Task ForgetCredentialsAsync()
        {
            StrangeCloudInterface.StrangeUser = null;
            return Task.CompletedTask;
        }
    }
}
