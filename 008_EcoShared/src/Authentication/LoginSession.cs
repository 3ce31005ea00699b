namespace Eco.Shared.Authentication
{
    using Eco.Shared.Utils;

    /// <summary>What a client presents to log in: who it is and the token that proves it (field names as the sign-in service sends them).</summary>
    public class LoginSession
    {
        public string username;
        public string user_id;
        public string auth_token;
        /// <summary>What kind of token <see cref="auth_token"/> is.</summary>
        public string auth_token_type;
        /// <summary>The Twitch channel linked to the account, if any.</summary>
        public string twitch_id;

        /// <summary>Whether the session names a user and carries a token.</summary>
        public bool Valid => this.username.IsSet() && this.auth_token.IsSet();
    }
}
