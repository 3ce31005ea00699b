/*
 * Builds a state machine directly from transport objects with TStateMachineReader.Read, then
 * checks both the result and the errors recorded on the type system. A trigger on a transition
 * leaving the initial state still resolves to the class's trigger method and the transition is
 * still built, but a fatal error is added to the type system.
 */
namespace Eco.Framework.Tests
{
    using System.Linq;
    using Eco.Internal;
    using Eco.Internal.StateMachineTransport;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>State machines are built from their transport form, and model errors are recorded on the type system.</summary>
    public class StateMachineReaderTests
    {
        [Fact]
        public void BuildsMachineResolvesTriggerMethodAndReportsTriggeredInitialTransition()
        {
            var typeSystem = new EcoTypeSystem("Model");
            var door = new UmlClass("Door", typeSystem, typeof(object));
            // Open is marked as a trigger, so the transition's trigger name resolves to it and the
            // not-a-method error stays absent.
            var open = new Method(door, "Open") { IsTrigger = true };
            var transport = new StateMachineTransport
            {
                Name = "Door",
                Vertexes = new[]
                {
                    new VertexTransport { Kind = VertexKind.VertexKindInitialState, Name = "Start" },
                    new VertexTransport { Kind = VertexKind.VertexKindFinalState, Name = "Done" },
                },
                Transitions = new[] { new TransitionTransport { Source = "Start", Target = "Done", Trigger = "Open" } },
            };

            // Read attaches the machine to door as well as returning it.
            StateMachineImpl machine = TStateMachineReader.Read("Door", new[] { transport }, door);

            Assert.Same(machine, door.StateMachine);
            var done = (IVertex)machine.GetVertexByPartialName("Done");
            Assert.True(done.IsFinalState);
            ITransition transition = done.Incoming.Cast<ITransition>().Single();
            Assert.Same(open, ((IMethodTrigger)transition.Trigger).Method);
            // The triggered transition out of Start is reported as an error yet still present on
            // Done's incoming list.
            Assert.Contains(typeSystem.Errors, e => e.Contains("sTriggersNotAllowedFromInitialState"));
            Assert.DoesNotContain(typeSystem.Errors, e => e.Contains("sTriggerIsNotAMethodOnClass"));
            Assert.True(typeSystem.HasFatalErrors);
        }
    }
}
