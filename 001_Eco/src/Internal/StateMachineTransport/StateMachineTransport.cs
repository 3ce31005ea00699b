namespace Eco.Internal.StateMachineTransport
{
    using System.Xml.Serialization;

    /// <summary>Kind of a vertex in the XML form of a state machine.</summary>
    public enum VertexKind
    {
        /// <summary>A state.</summary>
        VertexKindState,
        /// <summary>The initial pseudostate.</summary>
        VertexKindInitialState,
        /// <summary>A final state.</summary>
        VertexKindFinalState,
    }

    /// <summary>A region in the XML form of a state machine.</summary>
    public class RegionTransport
    {
        /// <summary>The region's name.</summary>
        [XmlAttribute]
        public string Name;

        /// <summary>The attribute holding the region's state.</summary>
        [XmlAttribute]
        public string StateAttribute;

        /// <summary>The states.</summary>
        [XmlArrayItem("Vertex")]
        public VertexTransport[] Vertexes;

        /// <summary>The transitions.</summary>
        [XmlArrayItem("Transition")]
        public TransitionTransport[] Transitions;
    }

    /// <summary>A state machine in XML form (the text of a StateMachine attribute).</summary>
    [XmlRoot("StateMachine")]
    public class StateMachineTransport : RegionTransport
    {
    }

    /// <summary>A vertex in the XML form of a state machine.</summary>
    public class VertexTransport
    {
        /// <summary>The kind of vertex.</summary>
        [XmlAttribute]
        public VertexKind Kind;

        /// <summary>The vertex name.</summary>
        [XmlAttribute]
        public string Name;

        /// <summary>Action run on entry.</summary>
        public string Entry;

        /// <summary>Action run on exit.</summary>
        public string Exit;

        /// <summary>Attribute values that represent the state.</summary>
        public string Representation;

        /// <summary>Nested regions.</summary>
        [XmlArrayItem("Region")]
        public RegionTransport[] Regions;
    }

    /// <summary>A transition in the XML form of a state machine.</summary>
    public class TransitionTransport
    {
        /// <summary>Full name of the source vertex.</summary>
        [XmlAttribute]
        public string Source;

        /// <summary>Full name of the target vertex.</summary>
        [XmlAttribute]
        public string Target;

        /// <summary>Trigger name, or empty.</summary>
        [XmlAttribute]
        public string Trigger;

        /// <summary>Guard expression, or empty.</summary>
        public string Guard;

        /// <summary>Effect expression, or empty.</summary>
        public string Effect;
    }
}
