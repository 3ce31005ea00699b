/*
 * Turns transport descriptions of a state machine into the runtime model and supplies the initial
 * pseudostate used in it. TStateMachineReader.Read builds one StateMachineImpl in fixed stages.
 * First every region and vertex is created recursively, then the machine's partial name
 * dictionaries are initialized, then transitions are resolved by prefixed full vertex names, and
 * finally Ecoify is called. The reader's hashtable links each RegionTransport to the RegionImpl
 * built for it; it is filled in the first stage and read in the transition stage. InitialStateImpl
 * reports kind Initial, registers itself by full name, and after Ecoify logs an error for each
 * outgoing transition that carries a trigger.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Eco.UmlRt;
using Eco.UmlRt.Impl;
using Eco.Internal;
using Eco.Internal.StateMachineTransport;
using Eco.Internal.Units;

namespace Eco.Internal
{
	/// <summary>
	/// Vertex for an initial pseudostate; most members below just forward to VertexImpl so the
	/// interface properties can be exposed explicitly.
	/// </summary>
	[TUnitName("Eco.Internal.StateMachineRT")]
	public sealed class InitialStateImpl : VertexImpl, IPseudostate, IVertex, IModelElement
	{
		/// <summary>
		/// Always returns Initial.
		/// </summary>
		public PseudostateKind get_Kind()
		{
			PseudostateKind a = PseudostateKind.Initial;
			return a;
		}
		/// <summary>
		/// Reported as the UML Pseudostate class rather than as a state class.
		/// </summary>
		protected override string GetUmlClassName()
		{
			return "Pseudostate";
		}
		/// <summary>
		/// Installs this vertex only into the vertex dictionary, keyed by its full state-machine
		/// name; the region dictionary is not touched.
		/// </summary>
		public override void InitializePartialNameDictionary(PartialNameDictionary VertexNameDictionary, PartialNameDictionary RegionNameDictionary)
		{
			VertexNameDictionary.Install(((IVertex)this).FullStatemachineName, this);
		}
		/// <summary>
		/// Runs the base checks, then walks every outgoing transition. Each one with a non-null
		/// trigger produces its own InitializationError, with the vertex's full name and the
		/// trigger name as arguments, so two triggered transitions yield two errors and the loop
		/// does not stop early.
		/// </summary>
		public override void PostEcoifySanityCheck(StateMachineImpl StateMachine)
		{
			base.PostEcoifySanityCheck(StateMachine);
			ITransition a = null;
			IEnumerator c = ((IEnumerable)get_Outgoing()).GetEnumerator();
			try
			{
				while (c.MoveNext())
				{
					a = c.Current as ITransition;
					if (a.Trigger != null)
					{
						StateMachineImpl l = StateMachine;
						bool m = true;
						string p = Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(RTModelConst), "Eco.Internal.RTModelConst:sTriggersNotAllowedFromInitialState");
						object[] i = new object[2];
						i[0] = ((IVertex)this).FullStatemachineName;
						i[1] = a.Trigger.Name;

						l.InitializationError(m, p, i);
					}
				}
			}
			finally
			{
				// Disposes the enumerator if it supports IDisposable, even when
				// InitializationError throws.
				IDisposable e = c as IDisposable;
				if (e != null)
				{
					e.Dispose();
				}
				e = null;
				c = null;
			}
		}
		/// <summary>
		/// Ensures StateMachineRT's type initializer has run before this class is used.
		/// </summary>
		static InitialStateImpl()
		{
			RuntimeHelpers.RunClassConstructor(typeof(StateMachineRT).TypeHandle);
		}
		public InitialStateImpl(RegionImpl Container, string Name, IErrorLogger ErrorLogger) : base(Container, Name, ErrorLogger)
		{
		}
		/// <summary>
		/// These wrappers forward to VertexImpl unchanged; the explicit interface members further
		/// down route through them.
		/// </summary>
		public bool IsSame(IModelElement value)
		{
			bool a = base.IsSame(value);
			return a;
		}
		public int GetIsSameHashCode()
		{
			int a = base.GetIsSameHashCode();
			return a;
		}
		public override string get_Name()
		{
			string a = base.get_Name();
			return a;
		}
		public IConstraintCollection get_Constraints()
		{
			IConstraintCollection a = base.get_Constraints();
			return a;
		}
		public ITaggedValueCollection get_TaggedValues()
		{
			ITaggedValueCollection a = base.get_TaggedValues();
			return a;
		}
		public IPackage get_Package()
		{
			IPackage a = base.get_Package();
			return a;
		}
		public ITransitionCollection get_Outgoing()
		{
			ITransitionCollection a = base.Outgoing;
			return a;
		}
		public ITransitionCollection get_Incoming()
		{
			ITransitionCollection a = base.Incoming;
			return a;
		}
		public IRegion get_Container()
		{
			IRegion a = base.Container;
			return a;
		}
		string IModelElement.Name => get_Name();
		IConstraintCollection IModelElement.Constraints => get_Constraints();
		ITaggedValueCollection IModelElement.TaggedValues => get_TaggedValues();
		IPackage IModelElement.Package => get_Package();
		ITransitionCollection IVertex.Outgoing => get_Outgoing();
		ITransitionCollection IVertex.Incoming => get_Incoming();
		IRegion IVertex.Container => get_Container();
		bool IVertex.HasUntriggeredOutgoing => get_HasUntriggeredOutgoing();
		bool IVertex.IsFinalState => get_IsFinalState();
		/// <summary>
		/// Reads the base get_FullStateMachineName directly; this name is the dictionary key and
		/// also appears in the trigger error.
		/// </summary>
		string IVertex.FullStatemachineName
		{
			get
			{
				string a = base.get_FullStateMachineName();
				return a;
			}
		}
		public bool get_HasUntriggeredOutgoing()
		{
			bool a = base.HasUntriggeredOutgoing;
			return a;
		}
		public override bool get_IsFinalState()
		{
			bool a = base.get_IsFinalState();
			return a;
		}
		public IRegion get_TopSimpleRegion()
		{
			IRegion a = base.TopSimpleRegion;
			return a;
		}
		public IEcoVertex get_EcoVertex()
		{
			IEcoVertex a = base.EcoVertex;
			return a;
		}
	}

	[TUnitName("Eco.Internal.StateMachineReader")]
	public partial class TStateMachineReader
	{
		/// <summary>
		/// Maps each RegionTransport to the RegionImpl built from it. BuildRegionAndStates fills it
		/// and BuildRegionTransitions reads it, so regions must be built before their transitions.
		/// </summary>
		private Hashtable fRegionByRegionTransport;
		/// <summary>
		/// Set to the StateMachineImpl being built and handed to every vertex constructor and
		/// region addition.
		/// </summary>
		private IErrorLogger fErrorLogger;

		private RegionImpl GetRegionByRegionTransport(RegionTransport Reg)
		{
			RegionImpl a = (RegionImpl)fRegionByRegionTransport[Reg];
			return a;
		}

		/// <summary>
		/// Resolves source and target by prefixing their names: for example, prefix "Main." and
		/// source "Idle" look up "Main.Idle". A null result for either throws an ArgumentException
		/// naming Trans before anything is created. Guard and effect are always wrapped, even when
		/// their text is empty, while a trigger is looked up only for a non-empty trigger name.
		/// </summary>
		private TransitionImpl BuildTransition(TransitionTransport Trans, RegionImpl Region, StateMachineImpl StateMachine, string NamePrefix)
		{
			TransitionImpl a = null;
			VertexImpl source = StateMachine.GetVertexImplByFullName(NamePrefix + Trans.Source);
			VertexImpl target = StateMachine.GetVertexImplByFullName(NamePrefix + Trans.Target);
			if (source == null)
			{
				string p = null;
				object[] i = new object[2];
				i[0] = NamePrefix;
				i[1] = Trans.Source;
				
				p = String.Format(CultureInfo.CurrentCulture, Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(BoldHandlesConst), "Eco.Internal.BoldHandlesConst:sSourceIsNotAVertex"), i);
				Exception s = new ArgumentException(p, "Trans");
				throw s;
			}
			if (target == null)
			{
				string u = null;
				object[] t = new object[2];
				t[0] = NamePrefix;
				t[1] = Trans.Target;
				
				u = String.Format(CultureInfo.CurrentCulture, Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(BoldHandlesConst), "Eco.Internal.BoldHandlesConst:sTargetIsNotAVertex"), t);
				Exception l = new ArgumentException(u, "Trans");
				throw l;
			}
			a = new TransitionImpl(Region, source, target);
			a.Guard = new OclExpression(Trans.Guard);
			a.Effect = new OclActivity(Trans.Effect);
			if (!string.IsNullOrEmpty(Trans.Trigger))
			{
				a.Trigger = StateMachine.GetTriggerByName(Trans.Trigger);
			}
			return a;
		}

		/// <summary>
		/// Creates the region, stores its state attribute as a tagged value and records it in the
		/// map before looping, then builds each vertex by kind. Nested regions of regular states
		/// recurse back here through BuildRegularState. A null vertex array gives a count of 0 and
		/// no iterations, and a kind outside the three cases is skipped.
		/// </summary>
		private RegionImpl BuildRegionAndStates(RegionTransport Reg, IRegionContainer Container)
		{
			RegionImpl region = new RegionImpl(Container, Reg.Name);
			region.TaggedValueImpl.SetValue(EcoTaggedValues.StateAttribute.Tag, Reg.StateAttribute);
			fRegionByRegionTransport[Reg] = region;
			VertexTransport[] vertexes = Reg.Vertexes;
			for (uint i = 0; i < (int)((vertexes != null) ? vertexes.Length : 0); i++)
			{
				VertexTransport vertex = vertexes[i];
				switch (vertex.Kind)
				{
				case StateMachineTransport.VertexKind.VertexKindState:
					BuildRegularState(vertex, region);
					break;
				case StateMachineTransport.VertexKind.VertexKindInitialState:
					// The new initial state is not assigned to anything here; it is created with
					// the region as its container.
					new InitialStateImpl(region, vertex.Name, fErrorLogger);
					break;
				case StateMachineTransport.VertexKind.VertexKindFinalState:
					BuildFinalStateState(vertex, region);
					break;
				}
			}
			vertexes = null;
			return region;
		}

		/// <summary>
		/// Second stage: builds the transitions of this region, then recurses into the sub-regions
		/// of every regular state, passing the same prefix at every depth. Each region must already
		/// be in the map from the first stage.
		/// </summary>
		private void BuildRegionTransitions(RegionTransport Reg, StateMachineImpl StateMachine, string NamePrefix)
		{
			RegionImpl region = GetRegionByRegionTransport(Reg);
			TransitionTransport[] transitions = Reg.Transitions;
			for (uint i = 0; i < (int)((transitions != null) ? transitions.Length : 0); i++)
			{
				TransitionTransport transition = transitions[i];
				// The returned transition is not kept; TransitionImpl receives the region, source
				// and target through its constructor.
				BuildTransition(transition, region, StateMachine, NamePrefix);
			}
			transitions = null;
			VertexTransport[] vertexes = Reg.Vertexes;
			for (uint j = 0; j < (int)((vertexes != null) ? vertexes.Length : 0); j++)
			{
				VertexTransport vertex = vertexes[j];
				if (vertex.Kind == StateMachineTransport.VertexKind.VertexKindState)
				{
					RegionTransport[] subRegions = vertex.Regions;
					for (uint i = 0; i < (int)((subRegions != null) ? subRegions.Length : 0); i++)
					{
						RegionTransport subRegion = subRegions[i];
						BuildRegionTransitions(subRegion, StateMachine, NamePrefix);
					}
					subRegions = null;
				}
			}
			vertexes = null;
		}

		/// <summary>
		/// Builds sub-regions with the new state as their container before setting entry, exit and
		/// the representation tag.
		/// </summary>
		private StateImpl BuildRegularState(VertexTransport Vtx, RegionImpl Reg)
		{
			StateImpl a = new RegularStateImpl(Reg, Vtx.Name, fErrorLogger);
			RegionTransport[] regions = Vtx.Regions;
			for (uint i = 0; i < (int)((regions != null) ? regions.Length : 0); i++)
			{
				RegionTransport region = regions[i];
				a.AddRegion(BuildRegionAndStates(region, a), fErrorLogger);
			}
			regions = null;
			a.Entry = new OclActivity(Vtx.Entry);
			a.Exit = new OclActivity(Vtx.Exit);
			a.TaggedValueImpl.SetValue(EcoTaggedValues.Representation.Tag, Vtx.Representation);
			return a;
		}

		/// <summary>
		/// Final states get an entry activity and a representation tag, but no exit activity and no
		/// sub-regions.
		/// </summary>
		private FinalStateImpl BuildFinalStateState(VertexTransport Vtx, RegionImpl Reg)
		{
			FinalStateImpl a = new FinalStateImpl(Reg, Vtx.Name, fErrorLogger);
			a.Entry = new OclActivity(Vtx.Entry);
			a.TaggedValueImpl.SetValue(EcoTaggedValues.Representation.Tag, Vtx.Representation);
			return a;
		}

		/// <summary>
		/// Builds the machine in stages whose order matters. The machine becomes the error logger
		/// and the class's StateMachine before any vertex exists, and every transport is built as a
		/// top-level region. The name dictionaries are initialized only once all vertices exist,
		/// and only then are transitions resolved, since their lookups need those vertices. Ecoify
		/// runs last, on the complete structure.
		/// </summary>
		private StateMachineImpl BuildStatemachine(string Name, ICollection StateMachineTransports, UmlClass UmlClass)
		{
			StateMachineImpl a = new StateMachineImpl(Name, UmlClass.TypeSystem, UmlClass);
			fErrorLogger = a;
			UmlClass.StateMachine = a;
			IEnumerator e = StateMachineTransports.GetEnumerator();
			
			StateMachineTransport.StateMachineTransport transport = null;
			try
			{
				while (e.MoveNext())
				{
					transport = e.Current as StateMachineTransport.StateMachineTransport;
					a.AddRegion(BuildRegionAndStates(transport, a), fErrorLogger);
				}
			}
			finally
			{
				IDisposable i = e as IDisposable;
				if (i != null)
				{
					i.Dispose();
				}
				i = null;
				e = null;
			}
			a.InitializePartialNameDictionaries();
			e = StateMachineTransports.GetEnumerator();
			string namePrefix = null;
			try
			{
				while (e.MoveNext())
				{
					transport = e.Current as StateMachineTransport.StateMachineTransport;
					// Each top-level transport's own name plus a dot prefixes the vertex names of
					// all its transitions, including those in nested regions.
					namePrefix = transport.Name + ".";
					BuildRegionTransitions(transport, a, namePrefix);
				}
			}
			finally
			{
				IDisposable i = e as IDisposable;
				if (i != null)
				{
					i.Dispose();
				}
				i = null;
				e = null;
			}
			a.Ecoify();
			return a;
		}

		/// <summary>
		/// Only Read creates instances, so each call starts with an empty region map.
		/// </summary>
		private TStateMachineReader()
		{
			fRegionByRegionTransport = new Hashtable();
		}

		/// <summary>
		/// Any exception during building is reported through UmlClass.InitializationError with the
		/// exception text as its single argument, and null is returned. By then
		/// UmlClass.StateMachine may already refer to the partly built machine, since it is
		/// assigned early in BuildStatemachine.
		/// </summary>
		public static StateMachineImpl Read(string Name, ICollection StateMachineTransports, UmlClass UmlClass)
		{
			StateMachineImpl result = null;
			try
			{
				TStateMachineReader a = new TStateMachineReader();
				result = a.BuildStatemachine(Name, StateMachineTransports, UmlClass);
			}
			catch (Exception exception)
			{
				Exception c = exception;
				object[] e = new object[1];
				e[0] = c.ToString();
				UmlClass.InitializationError(false, Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(BoldHandlesConst), "Eco.Internal.BoldHandlesConst:sErrorBuildingStateMachineFromTransportFormat"), e);
				result = null;
			}
			return result;
		}

		
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ClassHandle))]
		public ClassHandle ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethod(4u)]
		public static string ClassName(StateMachineReaderFactory Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(StateMachineReaderFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(StateMachineReaderFactory Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(StateMachineReaderFactory Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(StateMachineReaderFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(StateMachineReaderFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(StateMachineReaderFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Ensures StateMachineReader's type initializer has run first.
		/// </summary>
		static TStateMachineReader()
		{
			RuntimeHelpers.RunClassConstructor(typeof(StateMachineReader).TypeHandle);
		}
	}
}
