// Stand-in for the cloud sign-in client's signed-in user.
namespace StrangeCloud.Service.Client
{
    /// <summary>A user signed in to the cloud service.</summary>
    public class StrangeUser
    {
        public string Username { get; set; }
    }
}
