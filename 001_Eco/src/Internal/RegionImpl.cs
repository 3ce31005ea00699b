/*
 * Models one region of a state machine: it collects vertexes and transitions as they are built,
 * then Ecoify derives its named states, its single initial pseudostate and flattened state lists,
 * reporting model errors through the state machine. The constructor decides whether the region
 * sits directly in a state machine and whether it must have an initial state. Ecoify must run
 * before the States, InitialState, AllStates and AllSimpleStates properties are read, since those
 * fields are first assigned there. PostEcoifySanityCheck runs afterwards and relies on flags the
 * vertexes set during Ecoify.
 */
using System;
using Eco.Support;
using Eco.UmlRt;

namespace Eco.Internal
{
	[global::Borland.Delphi.TUnitNameAttribute("Eco.Internal.StateMachineRT")]
	public sealed class RegionImpl : Eco.UmlRt.Impl.UmlRtElement, Eco.UmlRt.IRegion, Eco.UmlRt.IEcoRegion
	{
		protected override string GetUmlClassName()
		{
			return "Region";
		}
		
		public RegionImpl(Eco.UmlRt.IRegionContainer Container, string Name) : base(Name)
		{
			this.fContainer = Container;
			this.fTransitions = new Eco.UmlRt.Impl.TransitionCollection();
			this.fVertexes = new Eco.UmlRt.Impl.VertexCollection();
			this.fIsTopLevel = Container is Eco.UmlRt.IStateMachine;
			// An initial state is required for a top-level region, or for a nested region whose
			// containing state has at least one incoming transition. A nested region whose state
			// has zero incoming transitions gets false. A container that is not a state machine is
			// cast to a state here.
			this.fNeedsInitialState = !((!this.fIsTopLevel) && (((Eco.UmlRt.IVertex)((Eco.UmlRt.IState)Container)).Incoming.Count <= 0));
		}
		
		private Eco.UmlRt.Impl.TransitionCollection fTransitions;
		private Eco.UmlRt.Impl.VertexCollection fVertexes;
		private Eco.UmlRt.IRegionContainer fContainer;
		public Eco.UmlRt.ITransitionCollection Transitions
		{
			get
			{
				return this.fTransitions;
			}
		}
		public Eco.UmlRt.IVertexCollection Vertexes
		{
			get
			{
				return this.fVertexes;
			}
		}
		public Eco.UmlRt.IRegionContainer Container
		{
			get
			{
				return this.fContainer;
			}
		}
		public void AddVertex(Eco.UmlRt.IVertex Vertex, Eco.UmlRt.Impl.IErrorLogger ErrorLogger)
		{
			// On a duplicate name the first vertex stays and the later one is only logged, never
			// added.
			if (this.fVertexes.GetItemByName(Vertex.Name) == null)
			{
				this.fVertexes.Add(Vertex);
			}
			else
			{
				ErrorLogger.InitializationError(true, global::Eco.Internal.Units.RTModelConst.sMultipleVertextesSameName, new object[]{Vertex.Name});
			}
		}
		public void AddTransition(Eco.UmlRt.ITransition Transition)
		{
			this.fTransitions.Add(Transition);
		}
		/// <summary>
		/// For a top-level region this is the region's own name. A nested region uses the
		/// containing state's full name and appends its own name only when that state has more than
		/// one region: "M.Open" with one region, but "M.Open.A" for region A when regions A and B
		/// exist.
		/// </summary>
		string Eco.UmlRt.IRegion.FullStatemachineName
		{
			get
			{
				string Result;
				if (this.IsTopLevel)
				{
					Result = this.Name;
				}
				else
				{
					Result = this.Container.FullStatemachineName;
					if (this.Container.Regions.Count > 1)
					{
						Result = Result + "." + this.Name;
					}
				}
				return Result;
			}
		}
		private Eco.UmlRt.IAttribute fStateAttribute;
		public Eco.UmlRt.IAttribute StateAttribute
		{
			get
			{
				return this.fStateAttribute;
			}
			set
			{
				this.fStateAttribute = value;
			}
		}
		private Eco.UmlRt.Impl.StateNamedCollection fStates;
		private Eco.UmlRt.IPseudostate fInitialState;
		private Eco.UmlRt.Impl.StateCollection fAllStates;
		private Eco.UmlRt.Impl.StateCollection fAllSimpleStates;
		private bool fIsTopLevel;
		public Eco.UmlRt.IStateNamedCollection States
		{
			get
			{
				return this.fStates;
			}
		}
		Eco.UmlRt.IStateCollection Eco.UmlRt.IRegion.States => this.fStates;
		Eco.UmlRt.IVertex Eco.UmlRt.IRegion.InitialState => this.fInitialState;
		public Eco.UmlRt.IPseudostate InitialState
		{
			get
			{
				return this.fInitialState;
			}
		}
		public Eco.UmlRt.IStateCollection AllSimpleStates
		{
			get
			{
				return this.fAllSimpleStates;
			}
		}
		public Eco.UmlRt.IStateCollection AllStates
		{
			get
			{
				return this.fAllStates;
			}
		}
		public bool IsTopLevel
		{
			get
			{
				return this.fIsTopLevel;
			}
		}
		public Eco.UmlRt.IEcoRegion EcoRegion
		{
			get
			{
				return ((Eco.UmlRt.IEcoRegion)(this));
			}
		}
		private bool fNeedsInitialState;
		public void InitializePartialNameDictionary(Eco.UmlRt.Impl.PartialNameDictionary VertexNameDictionary, Eco.UmlRt.Impl.PartialNameDictionary RegionNameDictionary)
		{
			// The region is registered under its full name before its vertexes register
			// themselves.
			RegionNameDictionary.Install(((Eco.UmlRt.IRegion)(this)).FullStatemachineName, ((Eco.UmlRt.IModelElement)(this)));
			foreach (VertexImpl Vertex in this.fVertexes)
			{
				Vertex.InitializePartialNameDictionary(VertexNameDictionary, RegionNameDictionary);
			}
		}
		public void Ecoify(StateMachineImpl StateMachine, Eco.UmlRt.IAttribute StateAttribute, Eco.UmlRt.IRegion VariableDefiningRegion, Eco.UmlRt.IRegion TopSimpleRegion)
		{
			this.fStates = new Eco.UmlRt.Impl.StateNamedCollection();
			// Both fields are reset so that a repeated Ecoify starts from empty results.
			this.fInitialState = null;
			this.fAllStates = new Eco.UmlRt.Impl.StateCollection();
			// A state attribute tagged value on this region overrides the attribute passed in from
			// the parent. It also makes this region the variable-defining region for every vertex
			// below it; otherwise the parent's values pass through unchanged.
			string StateAttributeName = Eco.UmlRt.EcoTaggedValues.StateAttribute.GetValue(this.TaggedValues);
			if (!string.IsNullOrEmpty(StateAttributeName))
			{
				StateAttribute = StateMachine.GetStateAttribute(StateAttributeName, true);
				VariableDefiningRegion = this;
			}
			foreach (VertexImpl Vertex in this.fVertexes)
			{
				Vertex.Ecoify(StateMachine, StateAttribute, VariableDefiningRegion, TopSimpleRegion);
				// Any vertex that is not a state is cast to a pseudostate, and the first one found
				// becomes the initial state.
				if (Vertex is Eco.UmlRt.IState)
				{
					if (this.fStates.GetItemByName(Vertex.Name) == null)
					{
						this.fStates.Add(((Eco.UmlRt.IState)(Vertex)));
					}
					else
					{
						// As in AddVertex, a duplicate state name keeps the first state and logs
						// the rest.
						StateMachine.InitializationError(true, global::Eco.Internal.Units.RTModelConst.sMultipleVertextesSameName, new object[]{Vertex.Name});
					}
				}
				else
				{
					if (this.fInitialState == null)
					{
						this.fInitialState = ((Eco.UmlRt.IPseudostate)(Vertex));
					}
					else
					{
						StateMachine.InitializationError(true, global::Eco.Internal.Units.RTModelConst.sRegionHasMultipleInitialStates, new object[]{((Eco.UmlRt.IRegion)(this)).FullStatemachineName});
					}
				}
			}
			// A missing initial state is only an error where the constructor decided one is
			// required.
			if (this.fInitialState == null && this.fNeedsInitialState)
			{
				StateMachine.InitializationError(true, global::Eco.Internal.Units.RTModelConst.sRegionHasNoInitialState, new object[]{((Eco.UmlRt.IRegion)(this)).FullStatemachineName});
			}
			this.fAllStates = new Eco.UmlRt.Impl.StateCollection();
			// The flattened lists are built only after every vertex has been ecoified, so nested
			// regions already hold their own states.
			this.AddStates(this.fAllStates, true);
			this.fAllSimpleStates = new Eco.UmlRt.Impl.StateCollection();
			this.AddStates(this.fAllSimpleStates, false);
		}
		public void PostEcoifySanityCheck(StateMachineImpl StateMachine)
		{
			foreach (VertexImpl Vertex in this.Vertexes)
			{
				Vertex.PostEcoifySanityCheck(StateMachine);
				// A final state in a nested region is only valid when the containing state has an
				// outgoing transition without a trigger. That flag is set by the state's own
				// Ecoify, so the error is raised once for each final state found.
				if (((Eco.UmlRt.IVertex)Vertex.EcoVertex).IsFinalState)
				{
					if (!this.fIsTopLevel)
					{
						if (!((Eco.UmlRt.IState)this.Container).HasUntriggeredOutgoing)
						{
							StateMachine.InitializationError(true, global::Eco.Internal.Units.RTModelConst.sNoUnguardedExitStateFromRegionToFinal, new object[]{((Eco.UmlRt.IRegion)(this)).FullStatemachineName, this.Container.FullStatemachineName});
						}
					}
				}
			}
			foreach (TransitionImpl Transition in this.Transitions)
			{
				Transition.PostEcoifySanityCheck(StateMachine);
			}
		}
		/// <summary>
		/// Walks depth-first, adding each state before the states of its subregions. With All
		/// false, only states that have no regions are added. Example: a top-level region holds A,
		/// whose region holds B and C, and a plain state D. All gives A, B, C, D; otherwise the
		/// result is B, C, D.
		/// </summary>
		public void AddStates(Eco.UmlRt.Impl.StateCollection List, bool All)
		{
			foreach (Eco.UmlRt.IState FullState in this.fStates)
			{
				if ((All) || (FullState.Regions.Count == 0))
				{
					List.Add(FullState);
				}
				foreach (RegionImpl SubRegion in FullState.Regions)
				{
					SubRegion.AddStates(List, All);
				}
			}
		}
	}
}
