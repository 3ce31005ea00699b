namespace Eco.Gameplay.Utils
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Gameplay.Players;

    /// <summary>Users for tests that need more than the one who runs them.</summary>
    public static class TestUtils
    {
        /// <summary>The test user "TestUser{n}", made when missing, logged in.</summary>
        public static User GetOrCreateOtherUser(int n = 1)
        {
            var user = UserManager.FindUserByName($"TestUser{n}") ?? UserManager.GetOrCreateUser($"test-{n}", null, $"TestUser{n}");
            UserManager.LogIn(user);
            return user;
        }

        /// <summary>A test user other than <paramref name="user"/>, made when missing, logged in.</summary>
        public static User GetOrCreateOtherUser(User user)
        {
            var other = GetOrCreateOtherUser(1);
            return other == user ? GetOrCreateOtherUser(2) : other;
        }

        /// <summary><paramref name="count"/> other test users; none for a count below one.</summary>
        public static IEnumerable<User> GetOrCreateOtherUsers(int count) => Enumerable.Range(1, System.Math.Max(0, count)).Select(GetOrCreateOtherUser).ToList();
    }
}
