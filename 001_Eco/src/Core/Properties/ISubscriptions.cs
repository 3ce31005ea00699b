namespace Eco.Core.Properties
{
    /// <summary>An object that keeps its event subscriptions in <typeparamref name="T"/>, so that it can end them together.</summary>
    public interface ISubscriptions<T> where T : class
    {
        T Subscriptions { get; }
    }
}
