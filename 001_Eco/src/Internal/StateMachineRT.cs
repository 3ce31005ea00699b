/*
 * Models the runtime parts of a state machine: transitions between vertices, states that own
 * nested regions, and each state's representation as a list of attribute and value pairs. A
 * TransitionImpl registers itself on its source's outgoing list, its target's incoming list and
 * its region as soon as it is built. StateImpl.Ecoify walks regions top-down and builds each
 * state's representation from its parent's parts plus one value for the current state attribute.
 * Problems in the model's content are reported through InitializationError on the state machine or
 * logger, while missing constructor arguments throw.
 */
using System;
using Eco.UmlRt;
using Eco.UmlRt.Impl;
using Eco.Internal.Units;

namespace Eco.Internal
{
  public sealed class TransitionImpl : ITransition
  {
    /// <summary>
    /// All three arguments are checked before any registration, so a failed construction leaves no
    /// vertex or region holding a reference to a partly built transition.
    /// </summary>
    public TransitionImpl(RegionImpl Region, VertexImpl Source, VertexImpl Target)
    {
      if (Region == null)
      {
        throw new ArgumentNullException("Region");
      }
      if (Source == null)
      {
        throw new ArgumentNullException("Source");
      }
      if (Target == null)
      {
        throw new ArgumentNullException("Target");
      }
      fRegion = Region;
      // Guard and effect start as the Empty placeholders rather than null; Trigger is left null
      // until it is assigned.
      fGuard = OclExpression.Empty;
      fEffect = OclActivity.Empty;
      fSource = Source;
      Source.OutgoingImpl.Add(this);
      fTarget = Target;
      Target.IncomingImpl.Add(this);
      Region.AddTransition(this);
    }

    public void PostEcoifySanityCheck(StateMachineImpl StateMachine)
    {
      // The transition is accepted if the target is in the AllStates of the source's container, or
      // the source is in the AllStates of the target's container; if neither holds, the crossing
      // is reported with both full names.
      if (
          !((this.Source.Container.AllStates.Contains(this.Target as IState))
          || this.Target.Container.AllStates.Contains(this.Source as IState))
        )
      {
        StateMachine.InitializationError(true, RTModelConst.sTransitionCrossesRegionBoundary, new object[] { this.Source.FullStatemachineName, this.Target.FullStatemachineName });
      }
    }

    // Implementation of ITransition.Guard
    public IExpression Guard
    {
      get
      {
        IExpression Result = fGuard;
        return Result;
      }
      set
      {
        fGuard = value;
      }
    }

    // Implementation of ITransition.Source
    public IVertex Source
    {
      get
      {
        IVertex Result = fSource;
        return Result;
      }
      set
      {
        fSource = value;
      }
    }

    // Implementation of ITransition.Target
    public IVertex Target
    {
      get
      {
        IVertex Result = fTarget;
        return Result;
      }
      set
      {
        fTarget = value;
      }
    }

    // Implementation of ITransition.Region
    public IRegion get_Region()
    {
      IRegion Result = fRegion;
      return Result;
    }

    // Implementation of ITransition.Trigger
    public ITrigger Trigger
    {
      get
      {
        ITrigger Result = fTrigger;
        return Result;
      }
      set
      {
        fTrigger = value;
      }
    }

    // Implementation of ITransition.Effect
    public IActivity Effect
    {
      get
      {
        IActivity Result = fEffect;
        return Result;
      }
      set
      {
        fEffect = value;
      }
    }

    private IExpression fGuard;
    private IVertex fSource;
    private IVertex fTarget;
    private IRegion fRegion;
    private ITrigger fTrigger;
    private IActivity fEffect;
  }

  /// <summary>
  /// Pairs one attribute with one value; the value is null when parsing failed in
  /// AddRepresenationPart.
  /// </summary>
  public class StateRepresentationPartImpl : IStateRepresentationPart
  {
    public IAttribute get_Attribute()
    {
      IAttribute Result = fAttribute;
      return Result;
    }

    public object get_Value()
    {
      object Result = fValue;
      return Result;
    }

    public StateRepresentationPartImpl(IAttribute Attribute, object Value)
    {
      fAttribute = Attribute;
      fValue = Value;
    }

    /// <summary>
    /// Explicit interface members route to the get_ methods so both access paths return the same
    /// fields.
    /// </summary>
    IAttribute IStateRepresentationPart.Attribute => get_Attribute();
    object IStateRepresentationPart.Value => get_Value();
    private IAttribute fAttribute;
    private object fValue;
  }

  public class StateImpl : VertexImpl, IState, IEcoState, IEcoRegionContainer
  {
    // Implementation of IState.Entry
    public IActivity Entry
    {
      get
      {
        IActivity Result = fEntry;
        return Result;
      }
      set
      {
        fEntry = value;
      }
    }

    // Implementation of IState.Exit
    public IActivity Exit
    {
      get
      {
        IActivity Result = fExit;
        return Result;
      }
      set
      {
        fExit = value;
      }
    }

    // Implementation of IState.Regions
    public IRegionCollection get_Regions()
    {
      IRegionCollection Result = fRegions;
      return Result;
    }

    /// <summary>
    /// Region names must be unique within one state; a duplicate is reported and is not added, so
    /// the first region with that name is kept.
    /// </summary>
    public void AddRegion(IRegion Region, IErrorLogger ErrorLogger)
    {
      if (fRegions.GetItemByName(Region.Name) == null)
      {
        fRegions.Add(Region);
      }
      else
      {
        ErrorLogger.InitializationError(true, RTModelConst.sStateMultipleRegionsSameName, new object[] { this.Name, Region.Name });
      }
    }

    // Implementation of IState.EcoState
    public IEcoState get_EcoState()
    {
      IEcoState Result = this;
      return Result;
    }

    // Implementation of IState.IsSimple
    public bool get_IsSimple()
    {
      // The three checks split on region count: 0 means simple, exactly 1 composite, 2 or more
      // orthogonal, so only one of them holds for a given state.
      bool Result = fRegions.Count == 0;
      return Result;
    }

    // Implementation of IState.IsComposite
    public bool get_IsComposite()
    {
      bool Result = fRegions.Count == 1;
      return Result;
    }

    // Implementation of IState.IsOrthogonal
    public bool get_IsOrthogonal()
    {
      bool Result = fRegions.Count > 1;
      return Result;
    }

    // Implementation of IState.Contains
    public bool Contains(IState state)
    {
      // Searches the AllStates of every owned region; a state with no regions returns false, and
      // the state is not reported as containing itself.
      foreach (IRegion Region in get_Regions())
      {
        if (Region.AllStates.Contains(state))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Nested regions are registered depth-first before this state installs its own full name.
    /// </summary>
    public override void InitializePartialNameDictionary(PartialNameDictionary VertexNameDictionary, PartialNameDictionary RegionNameDictionary)
    {
      if (fRegions.Count > 0)
      {
        foreach (RegionImpl Region in fRegions)
        {
          Region.InitializePartialNameDictionary(VertexNameDictionary, RegionNameDictionary);
        }
      }
      VertexNameDictionary.Install(this.get_FullStateMachineName(), this);
    }

    public IStateRepresentationPartCollection get_Representation()
    {
      IStateRepresentationPartCollection Result = fRepresentation;
      return Result;
    }

    public IEcoRegionContainer get_EcoRegionContainer()
    {
      IEcoRegionContainer Result = this;
      return Result;
    }

    /// <summary>
    /// Parses the text with the attribute's simple type; if that throws ArgumentException, the
    /// error is reported but the part is still added with a null value, and the attribute is still
    /// recorded as used.
    /// </summary>
    private void AddRepresenationPart(StateMachineImpl StateMachine, IAttribute Attribute, string Value)
    {
      object Val = null;
      try
      {
        Val = ((ISimpleType)Attribute.Type_).AsObjectFromString(Value);
      }
      catch (ArgumentException)
      {
        StateMachine.InitializationError(true, RTModelConst.sInvalidValueForStateVariable, new object[] { get_FullStateMachineName(), Value, Attribute.Name });
      }
      fRepresentation.Add(new StateRepresentationPartImpl(Attribute, Val));
      StateMachine.AddUsedStateAttrbute(Attribute);
    }

    public override void Ecoify(StateMachineImpl StateMachine, IAttribute StateAttribute, IRegion VariableDefiningRegion, IRegion TopSimpleRegion)
    {
      base.Ecoify(StateMachine, StateAttribute, VariableDefiningRegion, TopSimpleRegion);
      // A fresh collection replaces the one from the constructor, so calling Ecoify again does not
      // pile up parts.
      fRepresentation = new StateRepresentationPartCollection();
      string Value = EcoTaggedValues.Representation.GetValue(get_TaggedValues());
      if (String.IsNullOrEmpty(Value))
      {
        // With no tagged value, the value is the full name minus the top region's full name and
        // one separator character, e.g. region "Top" (length 3) and state "Top.Open" gives
        // Substring(4) = "Open"; a null region name counts as length 0, so only the first
        // character is dropped.
        Value = this.get_FullStateMachineName().Substring((TopSimpleRegion.FullStatemachineName ?? "").Length + 1);
      }
      bool IsSimple = false;
      // The state is passed through only when it has exactly one region and that region names no
      // state attribute or the same one as the current attribute.
      if (fRegions.Count == 1)
      {
        string VariableName = EcoTaggedValues.StateAttribute.GetValue(((RegionImpl)fRegions[0]).get_TaggedValues());
        IsSimple = String.IsNullOrEmpty(VariableName) || (String.CompareOrdinal(VariableName, StateAttribute.Name) == 0);
      }
      // A passed-through state gets no representation part of its own; its single region is
      // ecoified with the same four arguments.
      if (IsSimple)
      {
        ((RegionImpl)fRegions[0]).Ecoify(StateMachine, StateAttribute, VariableDefiningRegion, TopSimpleRegion);
      }
      else
      {
        // States with no regions, several regions, or a region naming a different attribute need
        // an attribute here: they take the parts of the state that owns VariableDefiningRegion,
        // then add their own value.
        if (StateAttribute != null)
        {
          if (VariableDefiningRegion.Container is IState)
          {
            foreach (StateRepresentationPartImpl Part in (((IState)VariableDefiningRegion.Container).Representation))
            {
              fRepresentation.Add(Part);
            }
          }
          AddRepresenationPart(StateMachine, StateAttribute, Value);
          foreach (RegionImpl Region in fRegions)
          {
            // Each child region gets a null attribute and itself as the top region, so default
            // values of its states are cut relative to that region's name.
            Region.Ecoify(StateMachine, null, VariableDefiningRegion, Region);
          }
        }
        else
        {
          StateMachine.InitializationError(true, RTModelConst.sNoStateAttributeForRegionContainingState, new object[] { get_FullStateMachineName() });
        }
      }
    }

    protected override string GetUmlClassName()
    {
      string Result = "State";
      return Result;
    }

    /// <summary>
    /// Entry and Exit start as Empty activities and both collections start empty, so get_IsSimple
    /// is true until regions are added.
    /// </summary>
    public StateImpl(RegionImpl Container, string Name, IErrorLogger ErrorLogger) : base(Container, Name, ErrorLogger)
    {
      fEntry = OclActivity.Empty;
      fExit = OclActivity.Empty;
      fRegions = new RegionCollection();
      fRepresentation = new StateRepresentationPartCollection();
    }

    IRegionCollection IRegionContainer.Regions => get_Regions();
    string IRegionContainer.FullStatemachineName => get_FullStateMachineName();
    bool IState.IsSimple => get_IsSimple();
    bool IState.IsOrthogonal => get_IsOrthogonal();
    IStateRepresentationPartCollection IState.Representation => get_Representation();
    private IActivity fEntry;
    private IActivity fExit;
    private RegionCollection fRegions;
    private StateRepresentationPartCollection fRepresentation;
  }

  public sealed class RegularStateImpl : StateImpl
  {
    public RegularStateImpl(RegionImpl Container, string Name, IErrorLogger ErrorLogger) : base(Container, Name, ErrorLogger)
    {
    }
  }

  public sealed class FinalStateImpl : StateImpl, IFinalState
  {
    /// <summary>
    /// Only final states override this to true.
    /// </summary>
    public override bool get_IsFinalState()
    {
      bool Result = true;
      return Result;
    }

    /// <summary>
    /// Maps IVertex.IsFinalState to the override explicitly so calls through the interface also
    /// return true.
    /// </summary>
    bool IVertex.IsFinalState => get_IsFinalState();

    public FinalStateImpl(RegionImpl Container, string Name, IErrorLogger ErrorLogger) : base(Container, Name, ErrorLogger)
    {
    }
  }
}
