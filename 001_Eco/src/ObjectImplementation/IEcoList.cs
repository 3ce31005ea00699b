namespace Eco.ObjectImplementation
{
    using System.Collections.Generic;

    /// <summary>A typed list of model objects.</summary>
    public interface IEcoList<T> : IList<T>
    {
    }
}
