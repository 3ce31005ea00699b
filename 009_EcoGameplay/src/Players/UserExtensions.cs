namespace Eco.Gameplay.Players
{
    public static class UserExtensions
    {
        /// <summary>The one user among the owners: an object has a single owner here, so it is that user.</summary>
        public static User OneUser(this User owners) => owners;
    }
}
