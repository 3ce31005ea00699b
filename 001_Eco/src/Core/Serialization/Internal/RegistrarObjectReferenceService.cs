/*
 * Lets serialized data refer to registrar-held objects by type and integer id instead of embedding
 * them. The service reads the id from objects implementing IHasID and builds
 * RegistrarObjectReference values, which look up the registrar for the type and the object by id
 * each time they are resolved.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eco.Core.Systems;
using Eco.Shared.Serialization;

namespace Eco.Core.Serialization.Internal
{
    public class RegistrarObjectReference : IObjectReference
    {
        public readonly Type Type;
        public readonly int Id;

        public RegistrarObjectReference(Type type, int id)
        {
            this.Type = type;
            this.Id   = id;
        }

        /// <summary>
        /// Returns null when no registrar matches the type; the lookup is repeated on every call.
        /// </summary>
        public object GetReferencedObject() => Registrars.GetByDerivedType(Type)?.GetById(Id);
        public bool TryGetReferencedObject([NotNullWhen(true)] out object obj)
        { 
            obj = Registrars.GetByDerivedType(Type)?.GetById(Id);
            return obj != null;
        }
        
        public override string ToString() => $"Registrar:{Type.FullName}:{Id}";
    }
    
    public class RegistrarObjectReferenceService : IObjectReferenceService
    {   
        public static readonly RegistrarObjectReferenceService Instance = new RegistrarObjectReferenceService(); 
        
        /// <summary>
        /// Throws InvalidCastException for instances that do not implement IHasID.
        /// </summary>
        public int GetId(object instance) => ((IHasID)instance).Id;
        public IObjectReference MakeReference(Type type, int id) => new RegistrarObjectReference(type, id);
    }
}
