namespace Eco.ObjectRepresentation
{
    using System.Collections;
    using Eco.UmlRt;

    /// <summary>Something that can hand out an object.</summary>
    public interface IObjectProvider
    {
        /// <summary>The object.</summary>
        IObject AsIObject();
    }

    /// <summary>Something with properties.</summary>
    public interface IFeatured
    {
        /// <summary>The properties.</summary>
        IPropertyCollection Properties { get; }
    }

    /// <summary>An object element.</summary>
    public interface IObject : IElement, IObjectProvider
    {
        /// <summary>The object instance.</summary>
        IObjectInstance ObjectInstance { get; }

        /// <summary>Deletes the object.</summary>
        void Delete();
    }

    /// <summary>An object with its class, properties and services.</summary>
    public interface IObjectInstance : IObject, IFeatured
    {
        /// <summary>The object's class.</summary>
        IClass UmlClass { get; }

        /// <summary>The services of the object's space.</summary>
        IEcoServiceProvider ServiceProvider { get; }
    }

    /// <summary>Something holding objects.</summary>
    public interface IObjectContainer
    {
        /// <summary>Class of the objects held.</summary>
        IClass UmlClass { get; }

        /// <summary>Number of objects held.</summary>
        int Count { get; }

        /// <summary>Removes all objects.</summary>
        void Clear();
    }

    /// <summary>A single reference to an object.</summary>
    public interface IObjectReference : IObjectContainer
    {
    }

    /// <summary>A list of objects.</summary>
    public interface IObjectList : IObjectContainer, ICollection
    {
        /// <summary>Number of objects.</summary>
        new int Count { get; }

        /// <summary>The object at a position.</summary>
        IObject this[int index] { get; }

        /// <summary>Makes sure the objects in a range are fetched.</summary>
        void EnsureRange(int fromIndex, int toIndex);

        /// <summary>Removes the object at a position.</summary>
        void RemoveAt(int index);

        /// <summary>Adds a new object and returns it.</summary>
        IElement AddNew();

        /// <summary>Whether objects are dropped from the list when they are deleted.</summary>
        bool RemoveDeletedObjects { get; set; }
    }

    /// <summary>A property of an object.</summary>
    public interface IProperty : IElement
    {
        /// <summary>The model member the property holds.</summary>
        IStructuralFeature StructuralFeature { get; }
    }

    /// <summary>A simple-valued property.</summary>
    public interface IPrimitive : IElement
    {
        /// <summary>The value's data type.</summary>
        IDataType UmlDataType { get; }
    }

    /// <summary>Properties of an object.</summary>
    public interface IPropertyCollection : IEnumerable
    {
        /// <summary>Number of properties.</summary>
        int Count { get; }

        /// <summary>The property at a position.</summary>
        IProperty this[int index] { get; }

        /// <summary>The property with a name.</summary>
        IProperty this[string name] { get; }

        /// <summary>The property of a feature.</summary>
        IProperty this[IStructuralFeature feature] { get; }
    }

    /// <summary>Why an object cannot be deleted.</summary>
    public interface INonDeletableReason
    {
    }

    /// <summary>The state machine of one object.</summary>
    public interface IObjectStateMachine
    {
        /// <summary>The class's state machine.</summary>
        Eco.UmlRt.IStateMachine StateMachine { get; }

        /// <summary>Fires a trigger; throws when no active state takes it.</summary>
        void Trigger(string triggerName, IElement[] parameters);

        /// <summary>Fires a trigger with plain values as parameters.</summary>
        void Trigger(string triggerName, object[] parameters);

        /// <summary>Fires a trigger of the state machine.</summary>
        void Trigger(Eco.UmlRt.ITrigger trigger, IElement[] parameters);

        /// <summary>Whether an active state would take the trigger (its guard holds).</summary>
        bool CanTrigger(string triggerName, object[] parameters);

        /// <summary>The active states.</summary>
        Eco.UmlRt.IStateCollection GetStates(Eco.UmlRt.StateFilter filter);

        /// <summary>Whether the state with the (partial) name is active.</summary>
        bool IsInState(string stateName);

        /// <summary>The triggers some active state takes.</summary>
        Eco.UmlRt.ITriggerCollection GetTriggers();

        /// <summary>Tells the subscriber when the object's state changes.</summary>
        void SubscribeToState(Eco.Subscription.ISubscriber subscriber);
    }

    /// <summary>Gives access to the services of an object space.</summary>
    public interface IEcoServiceProvider : System.IServiceProvider
    {
        /// <summary>The service of the given type, or null.</summary>
        object GetEcoService(System.Type serviceType);
    }
}
