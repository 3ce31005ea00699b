namespace Eco.UmlRt
{
    using System.Collections;

    /// <summary>Something that holds regions: a state machine or a composite state.</summary>
    public interface IRegionContainer
    {
        /// <summary>The full name of the owning state machine.</summary>
        string FullStatemachineName { get; }

        /// <summary>The regions.</summary>
        IRegionCollection Regions { get; }
    }

    /// <summary>A class's state machine.</summary>
    public interface IStateMachine : IRegionContainer, IModelElement
    {
        /// <summary>The vertex whose name ends with the given partial name, or null.</summary>
        IVertex GetVertexByPartialName(string name);

        /// <summary>The region whose name ends with the given partial name, or null.</summary>
        IRegion GetRegionByPartialName(string name);

        /// <summary>The trigger with the given name, or null.</summary>
        ITrigger GetTriggerByName(string name);

        /// <summary>The attributes that hold the states of the regions.</summary>
        IAttributeCollection AllStateAttributes { get; }
    }

    /// <summary>A region of a state machine or of a composite state.</summary>
    public interface IRegion : IModelElement
    {
        /// <summary>The full name of the owning state machine.</summary>
        string FullStatemachineName { get; }

        /// <summary>The state machine or state holding the region.</summary>
        IRegionContainer Container { get; }

        /// <summary>The states directly in the region.</summary>
        IStateCollection States { get; }

        /// <summary>The states in the region and in its nested regions.</summary>
        IStateCollection AllStates { get; }

        /// <summary>The initial pseudostate.</summary>
        IVertex InitialState { get; }
    }

    /// <summary>A state or pseudostate.</summary>
    public interface IVertex : IModelElement
    {
        /// <summary>The region holding the vertex.</summary>
        IRegion Container { get; }

        /// <summary>The full name of the owning state machine.</summary>
        string FullStatemachineName { get; }

        /// <summary>Transitions into the vertex.</summary>
        ITransitionCollection Incoming { get; }

        /// <summary>Transitions out of the vertex.</summary>
        ITransitionCollection Outgoing { get; }

        /// <summary>Whether this is a final state.</summary>
        bool IsFinalState { get; }

        /// <summary>Whether an outgoing transition has no trigger.</summary>
        bool HasUntriggeredOutgoing { get; }
    }

    /// <summary>A state.</summary>
    public interface IState : IVertex, IRegionContainer
    {
        /// <summary>Attribute values that represent the state.</summary>
        IStateRepresentationPartCollection Representation { get; }

        /// <summary>Whether the state has no regions.</summary>
        bool IsSimple { get; }

        /// <summary>Whether the state has more than one region.</summary>
        bool IsOrthogonal { get; }

        /// <summary>Action run on entry, or null.</summary>
        IActivity Entry { get; }

        /// <summary>Action run on exit, or null.</summary>
        IActivity Exit { get; }

        /// <summary>Whether the given state is this state or nested in it.</summary>
        bool Contains(IState state);
    }

    /// <summary>A final state.</summary>
    public interface IFinalState : IState
    {
    }

    /// <summary>A pseudostate (such as the initial state).</summary>
    public interface IPseudostate : IVertex
    {
    }

    /// <summary>A transition between two vertices.</summary>
    public interface ITransition
    {
        /// <summary>The trigger, or null.</summary>
        ITrigger Trigger { get; }

        /// <summary>The guard, or null.</summary>
        IExpression Guard { get; }

        /// <summary>The effect, or null.</summary>
        IActivity Effect { get; }

        /// <summary>The source vertex.</summary>
        IVertex Source { get; }

        /// <summary>The target vertex.</summary>
        IVertex Target { get; }
    }

    /// <summary>A trigger of transitions.</summary>
    public interface ITrigger
    {
        /// <summary>The trigger's name.</summary>
        string Name { get; }
    }

    /// <summary>A trigger fired by calling a method.</summary>
    public interface IMethodTrigger : ITrigger
    {
        /// <summary>The method.</summary>
        IMethod Method { get; }
    }

    /// <summary>One attribute value that represents a state.</summary>
    public interface IStateRepresentationPart
    {
        /// <summary>The attribute.</summary>
        IAttribute Attribute { get; }

        /// <summary>The value.</summary>
        object Value { get; }
    }

    /// <summary>Regions.</summary>
    public interface IRegionCollection : ICollection
    {
        /// <summary>The region at a position.</summary>
        IRegion this[int index] { get; }
    }

    /// <summary>States.</summary>
    public interface IStateCollection : ICollection
    {
        /// <summary>The state at a position.</summary>
        IState this[int index] { get; }

        /// <summary>Whether the state is in the list.</summary>
        bool Contains(IState state);
    }

    /// <summary>Vertices.</summary>
    public interface IVertexCollection : ICollection
    {
    }

    /// <summary>States reachable by name.</summary>
    public interface IStateNamedCollection : ICollection
    {
    }

    /// <summary>Transitions.</summary>
    public interface ITransitionCollection : ICollection
    {
    }

    /// <summary>Triggers.</summary>
    public interface ITriggerCollection : ICollection
    {
        /// <summary>Whether the trigger is in the list.</summary>
        bool Contains(ITrigger trigger);
    }

    /// <summary>State representation parts.</summary>
    public interface IStateRepresentationPartCollection : ICollection
    {
    }

    /// <summary>The framework's own view of a state machine.</summary>
    public interface IEcoStateMachine : IStateMachine
    {
    }

    /// <summary>The framework's own view of a region container.</summary>
    public interface IEcoRegionContainer
    {
    }

    /// <summary>The framework's own view of a region.</summary>
    public interface IEcoRegion
    {
    }

    /// <summary>The framework's own view of a vertex.</summary>
    public interface IEcoVertex
    {
    }

    /// <summary>The framework's own view of a state.</summary>
    public interface IEcoState
    {
    }
}
