namespace Eco.Shared.Serialization
{
    using System;

    /// <summary>Turns objects of some kind into ids that can be saved, and ids back into <see cref="IObjectReference"/>s.</summary>
    public interface IObjectReferenceService
    {
        int GetId(object instance);

        IObjectReference MakeReference(Type type, int id);
    }
}
