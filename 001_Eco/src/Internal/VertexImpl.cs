/*
 * Base for every vertex of a state machine region. Each vertex holds its incoming and outgoing
 * transitions and registers itself with its containing region when constructed. Ecoify records
 * whether any outgoing transition lacks a trigger and stores the top simple region handed down by
 * the region. PostEcoifySanityCheck then validates the outgoing transitions in three ways:
 * repeated triggers without a guard, triggered and triggerless transitions mixed, and chains of
 * triggerless transitions that lead back to this vertex.
 */
using System;
using System.Collections;
using Eco.Support;
using Eco.UmlRt;

namespace Eco.Internal
{
	[global::Borland.Delphi.TUnitNameAttribute("Eco.Internal.StateMachineRT")]
	public abstract class VertexImpl : Eco.UmlRt.Impl.UmlRtElement, Eco.UmlRt.IVertex, Eco.UmlRt.IEcoVertex
	{
		public VertexImpl(RegionImpl Container, string Name, Eco.UmlRt.Impl.IErrorLogger ErrorLogger) : base(Name)
		{
			this.fIncoming = new Eco.UmlRt.Impl.TransitionCollection();
			this.fOutgoing = new Eco.UmlRt.Impl.TransitionCollection();
			this.fContainer = Container;
			// Registration comes last, after the collections exist. If the name is already taken,
			// the vertex is still constructed, but the region does not list it.
			Container.AddVertex(this, ErrorLogger);
		}
		
		public abstract void InitializePartialNameDictionary(Eco.UmlRt.Impl.PartialNameDictionary VertexNameDictionary, Eco.UmlRt.Impl.PartialNameDictionary RegionNameDictionary);
		
		private Eco.UmlRt.Impl.TransitionCollection fOutgoing;
		private Eco.UmlRt.Impl.TransitionCollection fIncoming;
		public Eco.UmlRt.ITransitionCollection Outgoing
		{
			get
			{
				return this.fOutgoing;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public Eco.UmlRt.Impl.TransitionCollection OutgoingImpl
		{
			get
			{
				return this.fOutgoing;
			}
		}
		public Eco.UmlRt.ITransitionCollection Incoming
		{
			get
			{
				return this.fIncoming;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public Eco.UmlRt.Impl.TransitionCollection IncomingImpl
		{
			get
			{
				return this.fIncoming;
			}
		}
		private Eco.UmlRt.IRegion fContainer;
		public Eco.UmlRt.IRegion Container
		{
			get
			{
				return this.fContainer;
			}
		}
		string Eco.UmlRt.IVertex.FullStatemachineName
		{
			get
			{
				return this.Container.FullStatemachineName + "." + this.Name;
			}
		}
		public Eco.UmlRt.IEcoVertex EcoVertex
		{
			get
			{
				return ((Eco.UmlRt.IEcoVertex)(this));
			}
		}
		private bool fHasUntriggeredOutgoing;
		public bool HasUntriggeredOutgoing
		{
			get
			{
				return this.fHasUntriggeredOutgoing;
			}
		}
		/// <summary>
		/// Subclasses override this; a plain vertex is never a final state.
		/// </summary>
		public virtual bool get_IsFinalState()
		{
			return false;
		}
		bool Eco.UmlRt.IVertex.IsFinalState => this.get_IsFinalState();
		/// <summary>
		/// Gives the same value as the explicit FullStatemachineName implementation above, so
		/// internal error messages can use it without a cast.
		/// </summary>
		public string get_FullStateMachineName() => this.Container.FullStatemachineName + "." + this.Name;
		private Eco.UmlRt.IRegion fTopSimpleRegion;
		public Eco.UmlRt.IRegion TopSimpleRegion
		{
			get
			{
				return this.fTopSimpleRegion;
			}
		}
		public virtual void Ecoify(StateMachineImpl StateMachine, Eco.UmlRt.IAttribute StateAttribute, Eco.UmlRt.IRegion VariableDefiningRegion, Eco.UmlRt.IRegion TopSimpleRegion)
		{
			foreach (Eco.UmlRt.ITransition Transition in this.Outgoing)
			{
				if (Transition.Trigger == null)
				{
					// The flag is only ever set to true, never cleared, so a repeated Ecoify keeps
					// an earlier true.
					this.fHasUntriggeredOutgoing = true;
				}
			}
			this.fTopSimpleRegion = TopSimpleRegion;
		}
		public virtual void PostEcoifySanityCheck(StateMachineImpl StateMachine)
		{
			object Trigger;
			System.Collections.ArrayList List;
			System.Collections.Hashtable TriggeredFoundList;
			// FakeTriggerless is the table key for transitions with no trigger, and also the value
			// meaning a key was seen once. DummyFakeTriggerless is the value meaning a key was
			// seen at least twice.
			object FakeTriggerless = new object();
			object DummyFakeTriggerless = new object();
			TriggeredFoundList = new System.Collections.Hashtable(this.Outgoing.Count);
			foreach (Eco.UmlRt.ITransition Transition in this.Outgoing)
			{
				if (Transition.Trigger != null)
				{
					Trigger = Transition.Trigger;
				}
				else
				{
					Trigger = FakeTriggerless;
				}
				// The first occurrence of a key stores FakeTriggerless, and a second one upgrades
				// it to DummyFakeTriggerless, where it stays. Example: triggers X, X, Y give X
				// seen twice and Y seen once, which is two keys for three transitions.
				if (EcoSupport.ReferenceEqualsFix(FakeTriggerless, TriggeredFoundList[Trigger]))
				{
					TriggeredFoundList[Trigger] = DummyFakeTriggerless;
				}
				else if (!EcoSupport.ReferenceEqualsFix(DummyFakeTriggerless, TriggeredFoundList[Trigger]))
				{
					TriggeredFoundList[Trigger] = FakeTriggerless;
				}
			}
			// The counts differ only when some key repeats. Every transition sharing a repeated
			// key whose guard body is empty is then reported, so one guarded and one unguarded
			// transition on the same trigger report only the unguarded one.
			if (this.Outgoing.Count != TriggeredFoundList.Count)
			{
				string TriggerName;
				foreach (Eco.UmlRt.ITransition Transition in this.Outgoing)
				{
					if (Transition.Trigger != null)
					{
						Trigger = Transition.Trigger;
						TriggerName = Transition.Trigger.Name;
					}
					else
					{
						Trigger = FakeTriggerless;
						TriggerName = "<None>";
					}
					if ((EcoSupport.ReferenceEqualsFix(TriggeredFoundList[Trigger], DummyFakeTriggerless)) && (string.IsNullOrEmpty(Transition.Guard.Body)))
					{
						StateMachine.InitializationError(true, global::Eco.Internal.Units.RTModelConst.sMultipleUnguardedTransitionsForTrigger, new object[]{this.get_FullStateMachineName(), TriggerName});
					}
				}
			}
			if (TriggeredFoundList[FakeTriggerless] != null)
			{
				// A triggerless key plus any other key means triggered and untriggered transitions
				// are mixed. This is an error except for a state that owns regions.
				if ((TriggeredFoundList.Count > 1) && (!((this is Eco.UmlRt.IState) && (((Eco.UmlRt.IState)(this)).Regions.Count > 0))))
				{
					StateMachine.InitializationError(true, global::Eco.Internal.Units.RTModelConst.sTransitionsWithAndWithoutTriggers, new object[]{this.get_FullStateMachineName()});
				}
			}
			// Breadth-first walk that expands only triggerless transitions; triggered ones are
			// dropped unexpanded. Targets are compared by full name, and Visited stops
			// re-expansion, so cycles that avoid this vertex still end. Example: A goes to B and B
			// to A, both without triggers, which reports A.
			Hashtable Visited = new Hashtable();
			List = new System.Collections.ArrayList();
			List.AddRange(this.Outgoing);
			while (List.Count > 0)
			{
				Eco.UmlRt.ITransition Transition = (Eco.UmlRt.ITransition)(List[0]);
				List.RemoveAt(0);
				if (Transition.Trigger == null)
				{
					if (Transition.Target.FullStatemachineName == this.get_FullStateMachineName())
					{
						StateMachine.InitializationError(true, global::Eco.Internal.Units.RTModelConst.sTriggerlessTransitionsFormLoopFromState, new object[]{this.get_FullStateMachineName()});
					}
					else
					{
						if (!Visited.ContainsKey(Transition.Target))
						{
							Visited[Transition.Target] = Transition.Target;
							List.AddRange(Transition.Target.Outgoing);
						}
					}
				}
			}
		}
	}
}
