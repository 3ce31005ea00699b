namespace Eco.Gameplay.Auth
{
    using Eco.Gameplay.Players;
    using Eco.Shared.Items;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;

    /// <summary>Decides who may do what on property.</summary>
    public interface IAuthManager
    {
        LazyResult IsAuthorized(PlotPos plot, User user, AccessType access);
    }
}
