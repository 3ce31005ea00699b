namespace Eco.Shared.View
{
    /// <summary>A controller whose synced properties make up a view on the client.</summary>
    public interface IViewController
    {
    }
}
