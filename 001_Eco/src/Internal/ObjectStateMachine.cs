/*
 * Runs the UML state machine of one business object. It works out which states are active, answers
 * queries about states, triggers and transitions, and fires triggers. A trigger call wraps the
 * work in an undo transaction and offers the trigger to each active state through InternalTrigger.
 * InternalTrigger picks the single transition whose OCL guard holds, exits states up to the right
 * region, runs the effect, enters the target through its containers, then follows completion
 * transitions and final states. Entry, exit and effect bodies go to the action language service.
 * InitializeObject enters the initial states of every top-level region.
 */
namespace Eco.Internal
{
    using Borland.Delphi.Units;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;
    using Eco.UmlRt;
    using Eco.Support;
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Collections;
    using System.Globalization;
    using Eco.Internal.Units;
    using Eco.UmlRt.Impl;

	/// <summary>
	/// The state machine of an object instance.
	/// </summary>
    public class ObjectStateMachine: IObjectStateMachine
    {
        /// <summary>
        /// Looked up once from the owner's service provider in the constructor: guards go to the
        /// OCL service, entry, exit and effect bodies to the action language service, and trigger
        /// arguments are wrapped by the variable factory.
        /// </summary>
        IOclService fOclService;
        IActionLanguageService fActionService;
        IVariableFactoryService fVariableFactoryService;
        /// <summary>
        ///Stored state machine
        /// </summary>
        private IStateMachine fStateMachine;

        /// <summary>
        ///Un object that controls state changes.
        /// </summary>
        IStateMachineAccess fStateMachineAccess;
        /// <summary>
        /// Boxed true, set in the static constructor; CheckGuard compares the OCL result with it
        /// through Equals, so a guard passes only when it yields boolean true, and null and false
        /// both fail.
        /// </summary>
        private static object C_TrueBoolean;
        /// <summary>
        /// Asks the access object on every call; Trigger and InternalTrigger use the owner's class
        /// name in their error messages.
        /// </summary>
        public IObjectInstance get_Owner()
        {
            IObjectInstance result = this.fStateMachineAccess.GetOwner();
            return result;
        }

	    #region IObjectStateMachine Members

        /// <summary>
        /// Returns the model state machine taken from the owner's class at construction.
        /// </summary>
        IStateMachine IObjectStateMachine.StateMachine
        {
            get
            {
                IStateMachine result1 = this.fStateMachine;
                return result1;
            }
        }
		
        /// <summary>
        /// Raw arguments are wrapped by MakeElementArray before the undo transaction starts; the
        /// rest runs as in the IElement overload.
        /// </summary>
        public void Trigger(ITrigger trigger, object[] parameters)
		{	// typecast parameters into IElement
			Trigger(trigger, MakeElementArray(parameters));
		}
        /// <summary>
        /// Fires a trigger as one undoable unit. Any exception inside is rethrown after rollback,
        /// including a parameter mismatch from MakeVariableList, an ambiguous transition or a
        /// missing transition.
        /// </summary>
        public void Trigger(ITrigger trigger, IElement[] parameters)
        {
            IUndoService UndoService = this.fStateMachineAccess.get_UndoService();
            UndoService.StartTransaction();
            try
            {
                bool Done = false;
                // The active states are gathered into a new collection before anything fires, so
                // transitions taken during the loop do not change which states are offered the
                // trigger.
                IStateCollection States = this.GetStates(StateFilter.All);
                IExternalVariableList Variables = this.MakeVariableList(trigger, parameters);
                IEnumerator En = States.GetEnumerator();
                try
                {
                    while (En.MoveNext())
                    {
                        IState State = En.Current as IState;
                        // Uses |= rather than stopping at the first success, so every active state
                        // is offered the trigger. For example, with two top-level regions whose
                        // active states both have a transition for the trigger, both transitions
                        // fire.
                        Done |= (object)this.InternalTrigger(State, trigger, Variables, false) != null;
                    }
                }
                finally
                {
                    IDisposable disposable = En as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
                // No state took a transition. The message lists the active state names, re-read
                // after the loop and comma separated (for example "Open, Locked"), together with
                // the trigger name and the owner class name.
                if (!Done)
                {
                    StringBuilder TransitionsList = new StringBuilder();
                    IEnumerator En_1 = this.GetStates(StateFilter.All).GetEnumerator();
                    try
                    {
                        while (En_1.MoveNext())
                        {
                            IState State = En_1.Current as IState;
                            if (TransitionsList.Length != 0)
                                TransitionsList.Append(", ");
                            TransitionsList.Append(State.Name);
                        }
                    }
                    finally
                    {
                        IDisposable disposable = En_1 as IDisposable;
                        if (disposable != null)
                            disposable.Dispose();
                    }
                    string message = string.Format(System.LoadResourceString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sNoTransition"), (object)trigger.Name, (object)TransitionsList.ToString(), (object)((IObjectContainer)this.get_Owner()).UmlClass.Name);
                    throw new NoTransitionException(message);
                }
                UndoService.CommitTransaction();
            }
            catch
            {
                // Rolls back the changes recorded since StartTransaction, then rethrows the
                // original exception unchanged.
                UndoService.RollbackTransaction();
                throw;
            }
        }
		/// <summary>
		/// An unknown trigger name throws ArgumentException from TriggerByName before any
		/// transaction is started.
		/// </summary>
		public void Trigger(string triggerName, object[] parameters)
		{
			Trigger(TriggerByName(triggerName), parameters);
		}
		public void Trigger(string triggerName, IElement[] parameters)
		{
			Trigger(TriggerByName(triggerName), parameters);
		}
        /// <summary>
        /// Same wrapping as Trigger. Nothing fires here, but a parameter count or type mismatch
        /// still throws InvalidOperationException from MakeVariableList.
        /// </summary>
        public bool CanTrigger(ITrigger trigger, object[] parameters)
        {			// typecast parameters into IElement
			bool result = CanTrigger(trigger, MakeElementArray( parameters));
			return result;
		}
        public bool CanTrigger(ITrigger trigger, IElement[] parameters)
        {
            bool result = this.CanTrigger(trigger, parameters, (ISubscriber)null, (ISubscriber)null);
            return result;
        }
        /// <summary>
        /// Checks against the states that GetStates(StateFilter.All) reports as active now, and
        /// passes both subscribers on to every guard evaluation.
        /// </summary>
        public bool CanTrigger(ITrigger trigger, IElement[] parameters, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
        {
            bool result = this.CanTrigger(trigger, parameters, reevaluateSubscriber, resubscribeSubscriber, (ICollection)this.GetStates(StateFilter.All));
            return result;
        }
		public bool CanTrigger(string triggerName, object[] parameters)
		{
			bool result = CanTrigger(TriggerByName(triggerName), parameters);
			return result;
		}
		public bool CanTrigger(string triggerName, IElement[] parameters)
		{
			bool result = CanTrigger(TriggerByName(triggerName), parameters);
			return result;
		}
        /// <summary>
        /// Walks the top-level regions of the owner class's state machine and keeps the active
        /// states of the kinds in Filter; whether deeper states are searched depends on the Nested
        /// bit in AddStates.
        /// </summary>
        public IStateCollection GetStates(StateFilter Filter)
        {
            StateCollection List = new StateCollection();
            IEnumerator enumerator = ((IEnumerable)this.fStateMachineAccess.GetOwner().UmlClass.StateMachine.Regions).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IRegion Region = enumerator.Current as IRegion;
                    this.AddStates(List, Region, Filter);
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            IStateCollection stateCollection = (IStateCollection)List;
            return stateCollection;
        }
        public IStateCollection GetStates(IRegion Region, StateFilter Filter)
        {
            StateCollection List = new StateCollection();
            AddStates(List, Region, Filter);
            return List;
        }
		
        /// <summary>
        /// Returns the first active direct state of the region, of any kind, or null when none is
        /// active. Deeper states are ignored because the Nested bit is not set. ExitState uses this
        /// to find which state of a region to leave.
        /// </summary>
        public IState GetState(IRegion Region)
        {
            StateCollection List = new StateCollection();
            this.AddStates(List, Region, StateFilter.Leaf | StateFilter.Composite | StateFilter.Orthogonal);
            return List.Count == 0 ? (IState)null : List[0];
        }
        /// <summary>
        /// The name goes through RegionByName, so an unknown region throws ArgumentException.
        /// </summary>
        public IStateCollection GetStates(string regionName, StateFilter Filter)
        {
            IStateCollection result = GetStates(RegionByName(regionName), Filter);
            return result;
        }

		/// <summary>
		/// Triggers are taken from the outgoing transitions of the active states, each trigger
		/// listed once.
		/// </summary>
		public ITriggerCollection GetTriggers()
		{
			ITriggerCollection result = GetTriggers(GetStates( StateFilter.All));
			return result;
		}
        public ITriggerCollection GetTriggers(IRegion Region)
        {
            ITriggerCollection result = GetTriggers(GetStates(Region, StateFilter.All));
            return result;
        }
        public ITriggerCollection GetTriggers(string regionName)
        {
            ITriggerCollection result = GetTriggers(RegionByName(regionName));
            return result;
        }

		/// <summary>
		/// Lists every outgoing transition of the active states, triggered or not, without checking
		/// guards.
		/// </summary>
		public ITransitionCollection GetTransitions()
		{
			ITransitionCollection result = GetTransitions(GetStates( StateFilter.All));
			return result;
		}
        public ITransitionCollection GetTransitions(IRegion Region)
        {
            ITransitionCollection result = GetTransitions(GetStates(Region, StateFilter.All));
            return result;
        }
        public ITransitionCollection GetTransitions(string regionName)
        {
            ITransitionCollection result = GetTransitions(RegionByName(regionName));
            return result;
        }

        /// <summary>
        /// A state with exactly one region is active when any direct state of that region is
        /// active, checked recursively through IsInRegion. Any other state, simple or with several
        /// regions, is compared against the owner's attributes. It is active when every
        /// representation part's attribute holds a non-null value equal to the part's value, and a
        /// state with no parts counts as active.
        /// </summary>
        public bool IsInState(IState state)
        {
            bool result = true;
            if (state.Regions.Count == 1)
            {
                result = this.IsInRegion(state.Regions[0]);
            }
            else
            {
                IEnumerator enumerator = state.Representation.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        IStateRepresentationPart representationPart = enumerator.Current as IStateRepresentationPart;
                        // Example: a part for attribute A with value 2 passes only when the
                        // owner's A equals 2. A null A fails even when the part's value is null.
                        object asObject = this.fStateMachineAccess.GetOwner().Properties[representationPart.Attribute].AsObject;
                        if (asObject == null || !asObject.Equals(representationPart.Value))
                        {
                            result = false;
                            break;
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
            return result;
        }
        public bool IsInState(string stateName)
        {
            bool result = IsInState(StateByName(stateName));
            return result;
        }
        /// <summary>
        /// True if any direct state of the region is active, so an empty region is never active.
        /// </summary>
        public bool IsInRegion(IRegion Region)
        {
            bool result = false;
            IEnumerator enumerator = (Region.States).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IState VertexAux = enumerator.Current as IState;
                    if (this.IsInState(VertexAux))
                    {
                        result = true;
                        break;
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            return result;
        }
        public bool IsInRegion(string regionName)
        {
            bool result = IsInRegion(RegionByName(regionName));
            return result;
        }

        /// <summary>
        /// Looks the vertex up by partial name. A match that is not a state is handled like no
        /// match and throws ArgumentException naming the parameter.
        /// </summary>
        public IState StateByName(string Name)
        {
            IState State = this.fStateMachine.GetVertexByPartialName(Name) as IState;
            if (State == null)
            {
                CultureInfo Culture = CultureInfo.CurrentCulture;
                string format = System.LoadResourceString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sUnknownStateName");
                object[] objArray = new object[1] { (object)Name };
                throw new ArgumentException(string.Format((IFormatProvider)Culture, format, objArray), "Name");
            }
            return State;
        }
        /// <summary>
        /// Same partial-name lookup for regions, throwing ArgumentException when nothing matches.
        /// </summary>
        public IRegion RegionByName(string Name)
        {
            IRegion Result = this.fStateMachine.GetRegionByPartialName(Name);
            if (Result == null)
            {
                CultureInfo Culture = CultureInfo.CurrentCulture;
                string format = System.LoadResourceString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sUnknownRegionName");
                object[] objArray = new object[1]{ (object)Name };
                throw new ArgumentException(string.Format((IFormatProvider)Culture, format, objArray), "Name");
            }
            return Result;
        }
        /// <summary>
        /// Triggers are looked up with GetTriggerByName rather than a partial lookup; a miss throws
        /// ArgumentException.
        /// </summary>
        public ITrigger TriggerByName(string Name)
        {
            ITrigger result = this.fStateMachine.GetTriggerByName(Name);
            if (result == null)
            {
                CultureInfo Culture = CultureInfo.CurrentCulture;
                string format = System.LoadResourceString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sUnknownTriggerName");
                object[] objArray = new object[1]{ (object)Name };
                throw new ArgumentException(string.Format((IFormatProvider)Culture, format, objArray), "Name");
            }
            return result;
        }
        /// <summary>
        /// Subscribes to every state attribute the machine uses on the owner, so the subscriber
        /// hears of any change to the stored state in any region.
        /// </summary>
        public void SubscribeToState(ISubscriber subscriber)
        {
            IEnumerator enumerator = this.fStateMachine.AllStateAttributes.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IAttribute StateAttribute = enumerator.Current as IAttribute;
                    this.fStateMachineAccess.GetOwner().Properties[(IStructuralFeature)StateAttribute].SubscribeToValue(subscriber);
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }
		#endregion
        /// <summary>
        /// With the Nested bit set, the region's AllStates are searched, otherwise only its direct
        /// States. Each candidate must pass both the kind filter and IsInState, so the result holds
        /// only active states.
        /// </summary>
        private void AddStates(StateCollection List, IRegion Region, StateFilter Filter)
        {
            IStateCollection States = (Filter & StateFilter.Nested) == StateFilter.Nested ? Region.AllStates : Region.States;
            IEnumerator enumerator = States.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IState State = enumerator.Current as IState;
                    if (FilterState(State, Filter) && this.IsInState(State))
                        List.Add(State);
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }
        /// <summary>
        /// Builds the variables once, then searches each given state's outgoing transitions for one
        /// whose trigger matches and whose guard holds. The break leaves only the inner loop, so
        /// later states' guards are still evaluated and subscribed after a match while the result
        /// stays true.
        /// </summary>
        Boolean CanTrigger(ITrigger trigger, IElement[] parameters, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber, ICollection States)
        {
            IExternalVariableList Variables = this.MakeVariableList(trigger, parameters);
            Boolean result = false;
            IEnumerator enumerator = States.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IState State = enumerator.Current as IState;
                    IEnumerator enumerator2 = ((IVertex)State).Outgoing.GetEnumerator();
                    try
                    {
                        while (enumerator2.MoveNext())
                        {
                            ITransition transition = enumerator2.Current as ITransition;
                            if (EcoSupport.ReferenceEqualsFix(transition.Trigger, trigger) && this.CheckGuard(transition, Variables, reevaluateSubscriber, resubscribeSubscriber))
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    finally
                    {
                        IDisposable disposable = enumerator2 as IDisposable;
                        if (disposable != null)
                            disposable.Dispose();
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            return result;
        }
        /// <summary>
        /// A null or empty guard body always passes. Otherwise the body is evaluated as OCL with
        /// the owner as context and the trigger parameters as variables, and only a result equal to
        /// boxed true passes. Transition.Guard itself is read without a null check.
        /// </summary>
        Boolean CheckGuard(ITransition Transition, IExternalVariableList variables, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
        {
            bool result;
            if (string.IsNullOrEmpty(Transition.Guard.Body))
                result = true;
            else
                result = C_TrueBoolean.Equals(this.fOclService.EvaluateAndSubscribe((IElement)this.fStateMachineAccess.GetOwner(), variables, Transition.Guard.Body, reevaluateSubscriber, resubscribeSubscriber).AsObject);
            return result;
        }
        /// <summary>
        /// Moves the object along one transition in a fixed order: exit from the source up to
        /// TargetRegion, run the effect, then enter Container down to the target. Exit actions
        /// therefore run before the effect and entry actions after it.
        /// </summary>
        void PerformTransition(ITransition Transition, IExternalVariableList variables)
        {
            // Target is cast directly, so it must be a state. Source uses as because it can be a
            // non-state vertex such as a region's initial vertex, and then nothing is exited.
            IState Target = (IState)Transition.Target;
            IState Source = Transition.Source as IState;
            IRegion TargetRegion = (IRegion)null;
            IRegionContainer Container = (IRegionContainer)null;
            // By default the transition stays in the target's own region, and only the target
            // itself is entered.
            TargetRegion = Target.Container;
            Container = (IRegionContainer)Target;

            // When the regions differ and a state of the source's region contains the target, that
            // state becomes the container to enter and the source's region becomes the exit limit.
            // Example: S1 in region R goes to T inside composite C in R; only S1 is exited, C's
            // entry action runs, and C's regions are entered with T as the start. If no such state
            // exists, for example when a nested source leaves for an outer target, the exit climbs
            // up to the target's region.
            if (Transition.Source.Container != Transition.Target.Container)
            {
                IEnumerator enumerator = Transition.Source.Container.States.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        IState state = enumerator.Current as IState;
                        if (state.Contains(Target))
                        {
                            Container = state;
                            TargetRegion = Transition.Source.Container;
                            break;
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
            if (Source != null)
                this.ExitState(Source, Source, TargetRegion);
            // The effect runs with the trigger's parameter variables, after all exits and before
            // any entry.
            if (!string.IsNullOrEmpty(Transition.Effect.Body))
                this.fActionService.Execute((IElement)this.fStateMachineAccess.GetOwner(), Transition.Effect.Body, variables);

            this.EnterContainer(Container, Target);
        }
        /// <summary>
        /// Picks the Filter bit for the state's kind: simple states need Leaf, orthogonal ones
        /// Orthogonal, and all others Composite. Example: Leaf | Composite keeps simple and
        /// composite states but drops orthogonal ones.
        /// </summary>
        static Boolean FilterState(IState State, StateFilter Filter)
        {
            bool result;
            if (State.IsSimple)
                result = (Filter & StateFilter.Leaf) == StateFilter.Leaf;
            else if (State.IsOrthogonal)
                result = (Filter & StateFilter.Orthogonal) == StateFilter.Orthogonal;
            else
                result = (Filter & StateFilter.Composite) == StateFilter.Composite;
            return result;
        }
        /// <summary>
        /// Collects the outgoing transitions of the given states in state order, with no trigger or
        /// guard filtering.
        /// </summary>
        ITransitionCollection GetTransitions(IStateCollection States)
        {
            TransitionCollection List = new TransitionCollection();
            IEnumerator stateEnumerator = States.GetEnumerator();
            try
            {
                while (stateEnumerator.MoveNext())
                {
                    IState vertex = stateEnumerator.Current as IState;
                    IEnumerator transitionEnumerator = ((IVertex)vertex).Outgoing.GetEnumerator();
                    try
                    {
                        while (transitionEnumerator.MoveNext())
                        {
                            ITransition value = transitionEnumerator.Current as ITransition;
                            List.Add(value);
                        }
                    }
                    finally
                    {
                        IDisposable disposable = transitionEnumerator as IDisposable;
                        if (disposable != null)
                            disposable.Dispose();
                    }
                }
            }
            finally
            {
                IDisposable disposable = stateEnumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            ITransitionCollection transitionCollection = (ITransitionCollection)List;
            return transitionCollection;
        }
        /// <summary>
        /// Only triggered transitions contribute, and Contains keeps each trigger once even when
        /// several states or transitions share it.
        /// </summary>
        ITriggerCollection GetTriggers(IStateCollection States)
        {
            TriggerCollection List = new TriggerCollection();
            IEnumerator enumerator = this.GetTransitions(States).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    ITransition Transition = enumerator.Current as ITransition;
                    if (Transition.Trigger != null && !List.Contains(Transition.Trigger))
                        List.Add(Transition.Trigger);
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            ITriggerCollection triggerCollection = (ITriggerCollection)List;
            return triggerCollection;
        }
        /// <summary>
        /// Returns an empty array for null input. Each null argument becomes the factory's
        /// NullReference element and each other argument a constant, so [5, null] becomes [constant
        /// 5, NullReference].
        /// </summary>
        IElement[] MakeElementArray(object[] Parameters)
        {
            IElement[] Elements = new IElement[Parameters == null ? 0 : Parameters.Length];

            int index = 0;
            // count is the last index, so with no arguments it is -1 and the do-while body is
            // skipped.
            int count = (Parameters == null ? 0 : Parameters.Length) - 1;
            if (index <= count)
            {
                do
                {
                    if (Parameters[index] == null)
                        Elements[index] = fVariableFactoryService.NullReference;
                    else
                        Elements[index] = fVariableFactoryService.CreateConstant(Parameters[index]);
                    ++index;
                }
                while (index != count + 1);
            }
            return Elements;
        }
        /// <summary>
        /// Only method triggers carry parameters. Their argument count must match the method's, and
        /// each value is added under its parameter's name. Other triggers ignore the arguments and
        /// get an empty list.
        /// </summary>
        IExternalVariableList MakeVariableList(ITrigger Trigger, IElement[] Parameters)
        {
            IModifiableVariableList VariableList = this.fVariableFactoryService.CreateVariableList();
            if (Trigger is IMethodTrigger)
            {
                IMethod Method = (Trigger as IMethodTrigger).Method;
                // Null arguments count as zero. Example: a method with two parameters called with
                // one argument throws InvalidOperationException reporting the method name, 1 and
                // 2.
                if (Method.Parameters.Count != (Parameters == null ? 0 : Parameters.Length))
                {
                    CultureInfo culture = CultureInfo.CurrentCulture;
                    string format = System.LoadResourceString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sWrongParamCount");
                    object[] objArray = new object[3] { (object)Method.Name, (object)(Parameters == null ? 0 : Parameters.Length), (object)Method.Parameters.Count };
                    throw new InvalidOperationException(string.Format((IFormatProvider)culture, format, objArray));
                }
                int index = 0;
                int count = Method.Parameters.Count - 1;
                if (index <= count)
                {
                    do
                    {
                        IParameter Parameter = Method.Parameters[index];
                        IElement Value = Parameters[index];
                        // The type check is skipped only for a null value whose UML type is an
                        // instance type, which lets a null object reference through. Any other
                        // value must be an instance of the parameter's .NET type. A null value of
                        // another type fails, since IsInstanceOfType returns false for null.
                        if (Value.AsObject != null || Value.UmlType.ClassifierType != ClassifierType.instance)
                        {
                            if (!Parameter.Type.ObjectType.IsInstanceOfType(Value.AsObject))
                            {
                                CultureInfo culture = CultureInfo.CurrentCulture;
                                string format = System.LoadResourceString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sInvalidParamType");
                                object[] objArray = new object[5] { (object)Method.Name, (object)index, (object)Parameter.Name, (object)Parameter.Type.Name, (object)Value.UmlType.Name };
                                throw new InvalidOperationException(string.Format((IFormatProvider)culture, format, objArray));
                            }
                        }
                        VariableList.Add(Parameter.Name, Value);
                        ++index;
                    }
                    while (index != count + 1);
                }
            }
            return VariableList;
        }
        /// <summary>
        /// Container is the state or state machine that owns the final state's region. Once every
        /// region of it is final, a composite state with outgoing transitions must take an
        /// untriggered one. When the container is the state machine itself, the owner is deleted
        /// once the top-level regions all finish.
        /// </summary>
        void FinalStateReached(IFinalState finalState)
        {
            // The final state's Container is its region, and that region's Container is the owning
            // state or machine. Outgoing.Count includes triggered transitions, yet only
            // untriggered ones can match the null trigger. Because the call is mandatory, a
            // composite with no passing untriggered transition throws NoTransitionException. The
            // variable list passed is null.
            IRegionContainer Container = ((IVertex)finalState).Container.Container;
            if (this.AllRegionsInFinalState(Container))
            {
                if (Container is IState)
                {
                    if (((IVertex)(IState)Container).Outgoing.Count > 0)
                        this.InternalTrigger((IState)Container, (ITrigger)null, (IExternalVariableList)null, true);
                }
                else
                    this.fStateMachineAccess.GetOwner().Delete();
            }
        }
        /// <summary>
        /// Offers one trigger, or null for completion and initial transitions, to a single vertex,
        /// fires the matching transition and returns it, or returns null. Every outgoing transition
        /// with that trigger has its guard evaluated without subscription. If two pass,
        /// AmbiguousTransitionException reports both guard bodies. Mandatory turns "no match" into
        /// NoTransitionException.
        /// </summary>
        ITransition InternalTrigger(IVertex Vertex, ITrigger trigger, IExternalVariableList variables, bool Mandatory)
        {
            String Name;
            // Name is used only in the ambiguity message, so an untriggered lookup reports an
            // empty name.
            if (trigger != null)
                Name = trigger.Name;
            else
                Name = "";

            ITransition FoundTransition = (ITransition)null;
            IEnumerator enumerator = Vertex.Outgoing.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    ITransition AuxTransition = enumerator.Current as ITransition;
                    if (EcoSupport.ReferenceEqualsFix(AuxTransition.Trigger, trigger) && this.CheckGuard(AuxTransition, variables, (ISubscriber)null, (ISubscriber)null))
                    {
                        if (FoundTransition == null)
                        {
                            FoundTransition = AuxTransition;
                        }
                        else
                        {
                            CultureInfo culture = CultureInfo.CurrentCulture;
                            string format = System.LoadResourceString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sAmbiguousTransitionsForTrigger");
                            object[] objArray = new object[4] { (object)Vertex.FullStatemachineName, (object)Name, (object)FoundTransition.Guard.Body, (object)AuxTransition.Guard.Body };
                            throw new AmbiguousTransitionException(string.Format((IFormatProvider)culture, format, objArray));
                        }
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            // Mandatory is set for initial transitions and for composite completion, where the
            // object may not stay where it is.
            if (Mandatory && FoundTransition == null)
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                string format = System.LoadResourceString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sNoValidInitialTransition");
                object[] objArray = new object[2] { (object)Vertex.FullStatemachineName, (object)this.get_Owner().UmlClass.Name };
                throw new NoTransitionException(string.Format((IFormatProvider)culture, format, objArray));
            }
            if (FoundTransition != null)
                this.PerformTransition(FoundTransition, variables);
            // After the move, a simple target with untriggered outgoing transitions tries them at
            // once with the empty variable list. That call is not mandatory, so the object stays
            // put if no guard passes. A final target then checks whether its container has
            // finished.
            if (FoundTransition != null && FoundTransition.Target is IState)
            {
                IState State = FoundTransition.Target as IState;
                if (((IVertex)State).HasUntriggeredOutgoing && State.IsSimple)
                    this.InternalTrigger(FoundTransition.Target, (ITrigger)null, this.fVariableFactoryService.EmptyVariableList, false);
                if (((IVertex)State).IsFinalState)
                    this.FinalStateReached((IFinalState)State);
            }
            return FoundTransition;
        }
        /// <summary>
        /// True when every region has exactly one active direct state and that state is final; a
        /// container with no regions also gives true. Example: two regions, at Final and S2, give
        /// false, and so does a region with no active state.
        /// </summary>
        Boolean AllRegionsInFinalState(IRegionContainer container)
        {
            bool result = true;
            IEnumerator enumerator = container.Regions.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IRegion region = enumerator.Current as IRegion;
                    IStateCollection States = this.GetStates(region, StateFilter.Leaf | StateFilter.Composite | StateFilter.Orthogonal);
                    if (States.Count != 1 || !((IVertex)States[0]).IsFinalState)
                    {
                        result = false;
                        break;
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Enters a state or the machine itself. SetState is called only when the container is the
        /// start state, so a container entered on the way to it gets its entry action run but no
        /// SetState call. The entry action always runs before any region is entered, so parents are
        /// entered before children. A null StartState enters every region by its initial
        /// transition.
        /// </summary>
        void EnterContainer(IRegionContainer container, IState StartState)
        {
            if (container is IState)
            {
                IState State = (IState)container;
                if (EcoSupport.ReferenceEqualsFix(container, StartState))
                    this.fStateMachineAccess.SetState(State);
                if (!string.IsNullOrEmpty(State.Entry.Body))
                    this.fActionService.Execute((IElement)this.fStateMachineAccess.GetOwner(), State.Entry.Body);
            }
            IEnumerator enumerator = container.Regions.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IRegion region = enumerator.Current as IRegion;
                    // Regions that do not hold the start state are entered through their mandatory
                    // initial transition. The region that holds it directly recurses into it. If
                    // the start state sits deeper in a region, the direct state containing it is
                    // entered on the way to it.
                    if (StartState == null || !region.AllStates.Contains(StartState))
                        this.InternalTrigger(region.InitialState, (ITrigger)null, this.fVariableFactoryService.EmptyVariableList, true);
                    else if (region.States.Contains(StartState))
                        this.EnterContainer(StartState, StartState);
                    else
                    {
                        // The first direct state that contains StartState is entered with
                        // StartState passed on, so the next level repeats this choice until the
                        // region holding it directly is reached.
                        foreach (IState state in region.States)
                        {
                            if (state.Contains(StartState))
                            {
                                this.EnterContainer(state, StartState);
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }
        /// <summary>
        /// Leaves StateToExit and its ancestors up to TargetRegion. Regions of StateToExit that do
        /// not hold Source are left first by exiting their active state, with the exit limited to
        /// that region. Regions holding Source are skipped because the climb exits that path. When
        /// StateToExit is Source itself, all of its regions are left. The exit action runs next, so
        /// exits go innermost first.
        /// </summary>
        void ExitState(IState Source, IState StateToExit, IRegion TargetRegion)
        {
            IEnumerator enumerator = ((IRegionContainer)StateToExit).Regions.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IRegion region = enumerator.Current as IRegion;
                    if (!region.AllStates.Contains(Source))
                        this.ExitState(Source, this.GetState(region), region);
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            String Body = StateToExit.Exit.Body;
            if (!string.IsNullOrEmpty(Body))
                this.fActionService.Execute((IElement)this.fStateMachineAccess.GetOwner(), Body);
            // Container.Container is the state owning this region, and the cast needs it to be a
            // state, so TargetRegion must lie on the path above the source.
            if (((IVertex)StateToExit).Container != TargetRegion)
                this.ExitState(Source, (IState)((IVertex)StateToExit).Container.Container, TargetRegion);
        }
        /// <summary>
        /// Stores the access object and fetches the three services and the model state machine from
        /// the owner right away, so the owner and its service provider must already be available.
        /// </summary>
        public ObjectStateMachine(IStateMachineAccess StateMachineAccess)
			{
				fStateMachineAccess = StateMachineAccess;
				IObjectInstance owner = StateMachineAccess.GetOwner();
				fOclService = (IOclService)owner.ServiceProvider.GetEcoService(typeof(IOclService));
				fActionService = (IActionLanguageService)owner.ServiceProvider.GetEcoService(typeof(IActionLanguageService));
				fVariableFactoryService = (IVariableFactoryService)owner.ServiceProvider.GetEcoService(typeof(IVariableFactoryService));
				fStateMachine = owner.UmlClass.StateMachine;
			}

        /// <summary>
        /// Forces the class constructor of Units.StateMachine to run before this type is used, then
        /// boxes true once for CheckGuard.
        /// </summary>
        static ObjectStateMachine()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Units.StateMachine).TypeHandle);
            C_TrueBoolean = (object)true;
        }

        /// <summary>
        /// Enters the whole machine with no start state, so every top-level region takes its
        /// mandatory initial transition. This is not wrapped in an undo transaction here, and a
        /// region without a valid initial transition throws NoTransitionException.
        /// </summary>
        public void InitializeObject()
        {
            this.EnterContainer((IRegionContainer)this.fStateMachine, (IState)null);
        }
	}
}
