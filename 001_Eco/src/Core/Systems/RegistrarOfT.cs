namespace Eco.Core.Systems
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>A <see cref="Registrar"/> whose objects are enumerated as <typeparamref name="T"/>.</summary>
    public class Registrar<T> : Registrar, IEnumerable<T> where T : IHasID
    {
        public Registrar() : base(typeof(T)) { }

        public new IEnumerator<T> GetEnumerator() => this.Objects.Cast<T>().GetEnumerator();
    }
}
