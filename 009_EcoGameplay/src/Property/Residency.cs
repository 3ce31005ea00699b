namespace Eco.Gameplay.Property
{
    using System.Collections.Generic;
    using Eco.Gameplay.Players;

    /// <summary>The users who live on a deed.</summary>
    public class Residency
    {
        public List<User> Residents { get; } = new List<User>();
    }
}
