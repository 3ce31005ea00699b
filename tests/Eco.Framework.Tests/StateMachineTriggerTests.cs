/*
 * Drives the Ticket state machine at run time through a fully wired object space. The test
 * assembles the type system, variable factory, auto-subscription, undo, OCL and action-language
 * services, and a frontside policy over the undoable cache. It then creates two tickets marked as
 * existing and valid. One escalates straight into a nested state; the other shows guards blocking
 * triggers, an effect writing Note, and a move into the final state removing the object from the
 * cache.
 */
namespace Eco.Framework.Tests
{
    using System;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.UmlCodeAttributes;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;
    using static Eco.Framework.Tests.FrontsideTests;

    /// <summary>A trigger moves an object only when its guard holds, runs the effect, enters the states around a nested target, and a finished machine ends the object.</summary>
    public class StateMachineTriggerTests
    {
        [EcoSpacePackage(typeof(TicketPackage))]
        public class TicketSpace
        {
        }

        [UmlElement("Package")]
        [UmlMetaAttribute("ownedElement", typeof(Ticket))]
        public class TicketPackage
        {
        }

        /// <summary>
        /// Start moves to Open without a trigger, so a new ticket is already in Open. Solve needs
        /// Points above 0 and its effect sets Note. Close leads from Solved into the final state
        /// Closed. Escalate targets Final, two regions down inside Work and Review, and nested
        /// vertices are named by dotted paths from the top.
        /// </summary>
        [UmlElement]
        [StateMachine(@"<StateMachine Name=""Ticket"" StateAttribute=""State""><Vertexes>
<Vertex Kind=""VertexKindInitialState"" Name=""Start"" /><Vertex Kind=""VertexKindState"" Name=""Open"" /><Vertex Kind=""VertexKindState"" Name=""Solved"" /><Vertex Kind=""VertexKindFinalState"" Name=""Closed"" />
<Vertex Kind=""VertexKindState"" Name=""Work""><Regions><Region Name=""Steps""><Vertexes><Vertex Kind=""VertexKindInitialState"" Name=""WorkStart"" />
<Vertex Kind=""VertexKindState"" Name=""Review""><Regions><Region Name=""Rounds""><Vertexes><Vertex Kind=""VertexKindInitialState"" Name=""ReviewStart"" /><Vertex Kind=""VertexKindState"" Name=""Draft"" /><Vertex Kind=""VertexKindState"" Name=""Final"" /></Vertexes>
<Transitions><Transition Source=""Work.Review.ReviewStart"" Target=""Work.Review.Draft"" /></Transitions></Region></Regions></Vertex></Vertexes><Transitions><Transition Source=""Work.WorkStart"" Target=""Work.Review"" /></Transitions></Region></Regions></Vertex></Vertexes>
<Transitions><Transition Source=""Start"" Target=""Open"" /><Transition Source=""Open"" Target=""Solved"" Trigger=""Solve""><Guard>self.Points &gt; 0</Guard><Effect>self.Note := 'solved'</Effect></Transition>
<Transition Source=""Solved"" Target=""Closed"" Trigger=""Close"" /><Transition Source=""Open"" Target=""Work.Review.Final"" Trigger=""Escalate"" /></Transitions></StateMachine>")]
        public class Ticket : Frontend
        {
            /// <summary>
            /// Ticket extends FrontsideTests' Frontend, whose constructor takes the object's
            /// content.
            /// </summary>
            public Ticket(IContent content) : base(content)
            {
            }

            /// <summary>
            /// Explicit indexes fix the member order as Points, Note, State.
            /// </summary>
            [UmlElement(Index = 0)]
            public int Points { get; set; }

            [UmlElement(Index = 1)]
            public string Note { get; set; }

            [UmlElement(Index = 2)]
            [UmlTaggedValue("Eco.IsStateAttribute", "true")]
            public string State { get; set; }

            [UmlElement]
            [UmlTaggedValue("Eco.IsTrigger", "true")]
            public void Solve()
            {
            }

            [UmlElement]
            [UmlTaggedValue("Eco.IsTrigger", "true")]
            public void Close()
            {
            }

            [UmlElement]
            [UmlTaggedValue("Eco.IsTrigger", "true")]
            public void Escalate()
            {
            }
        }

        [Fact]
        public void GuardDecidesEffectRunsAndFinalStateEndsTheObject()
        {
            EcoTypeSystem model = (EcoTypeSystem)new TypeSystemServiceImpl(typeof(TicketSpace)).get_TypeSystem();
            var services = new EcoServiceProvider();
            var variables = new VariableFactoryServiceImpl(model);
            var subscriptions = new AutoSubscriptionServiceImpl();
            services.RegisterEcoService(typeof(IAutoSubscriptionService), subscriptions);
            services.RegisterEcoService(typeof(IVariableFactoryService), variables);
            var factory = new DefaultLocatorFactoryImpl();
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator);
            // The undo layer wraps the cache, and the frontside policy works on the undoable
            // cache. The undo object then receives the policy as its object representation
            // provider before it is activated.
            var undo = new UndoImpl(model);
            undo.set_Cache(cache);
            factory.Owner = new DefaultFrontsidePolicy(undo.get_UndoableCache(), model, services);
            undo.set_ObjectRepresentationProvider(factory.Owner);
            undo.Activate();
            var ocl = new TBoldOclService(model);
            ocl.set_VariableFactory(variables);
            ocl.set_AutoSubscriptionService(subscriptions);
            ocl.set_UndoService(undo.get_UndoService());
            services.RegisterEcoService(typeof(IOclService), ocl);
            services.RegisterEcoService(typeof(IActionLanguageService), new TBoldActionService(model, ocl));
            services.RegisterEcoService(typeof(IUndoService), undo.get_UndoService());
            Locator locator = factory.Owner.Cache.CreateNewObject((IClass)model.GetClassifierByType(typeof(Ticket)));
            // After the ticket is marked as actually existing and LoopbackValid is called, its
            // state already reads Open, as the check below shows.
            factory.Owner.Cache.SetExistenceState(locator, ExistenceState.ActuallyExists);
            ((IContent)locator).LoopbackValid();
            var ticket = (IObjectInstance)locator;
            Locator escalated = factory.Owner.Cache.CreateNewObject((IClass)model.GetClassifierByType(typeof(Ticket)));
            factory.Owner.Cache.SetExistenceState(escalated, ExistenceState.ActuallyExists);
            ((IContent)escalated).LoopbackValid();
            ((DefaultFrontsideLocator)escalated).get_StateMachine().Trigger("Escalate", new object[0]);
            Assert.Equal("Work.Review.Final", ((IObjectInstance)escalated).Properties["State"].AsObject);
            IObjectStateMachine machine = ((DefaultFrontsideLocator)locator).get_StateMachine();
            Assert.Equal("Open", ticket.Properties["State"].AsObject);

            // With Points still 0 the guard fails, and Close has no transition out of Open. Both
            // throw NoTransitionException and leave the state at Open.
            Assert.Throws<NoTransitionException>(() => machine.Trigger("Solve", new object[0]));
            Assert.Throws<NoTransitionException>(() => machine.Trigger("Close", new object[0]));
            Assert.Equal("Open", ticket.Properties["State"].AsObject);
            // Points 3 satisfies Points > 0, so Solve now moves the ticket to Solved and its
            // effect assigns Note.
            ticket.Properties["Points"].AsObject = 3;
            machine.Trigger("Solve", new object[0]);

            Assert.Equal("Solved", ticket.Properties["State"].AsObject);
            Assert.Equal("solved", ticket.Properties["Note"].AsObject);
            // Closed is a final state, and reaching it removes the ticket from the cache.
            machine.Trigger("Close", new object[0]);
            Assert.False(factory.Owner.Cache.Contains(locator));
        }
    }
}
