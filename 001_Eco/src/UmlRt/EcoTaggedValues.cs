namespace Eco.UmlRt
{
    /// <summary>The tags the framework reads from the model.</summary>
    public static class EcoTaggedValues
    {
        /// <summary>The member has hand-written code.</summary>
        public static readonly EcoTaggedValue HasUserCode = new EcoTaggedValue("Eco.HasUserCode");

        /// <summary>Region (lock) definitions of the model.</summary>
        public static readonly EcoTaggedValue RegionDefinitions = new EcoTaggedValue("Eco.RegionDefinitions");

        /// <summary>Names the element had before.</summary>
        public static readonly EcoTaggedValue FormerNames = new EcoTaggedValue("Eco.FormerNames");

        /// <summary>A multi-valued end keeps its order.</summary>
        public static readonly EcoBoolTaggedValue Ordered = new EcoBoolTaggedValue("Eco.Ordered");

        /// <summary>The attribute holds the state of a region.</summary>
        public static readonly EcoBoolTaggedValue IsStateAttribute = new EcoBoolTaggedValue("Eco.IsStateAttribute");

        /// <summary>The attribute holding a region's state.</summary>
        public static readonly EcoTaggedValue StateAttribute = new EcoTaggedValue("Eco.StateAttribute");

        /// <summary>Attribute values representing a state.</summary>
        public static readonly EcoTaggedValue Representation = new EcoTaggedValue("Eco.Representation");

        /// <summary>The OCL expression a derived member's value is computed by.</summary>
        public static readonly EcoTaggedValue DerivationOCL = new EcoTaggedValue("Eco.DerivationOCL");

        /// <summary>Maximum length of a string attribute.</summary>
        public static readonly EcoTaggedValue Length = new EcoTaggedValue("Eco.Length");

        /// <summary>The OCL expression giving an object's text.</summary>
        public static readonly EcoTaggedValue DefaultStringRepresentation = new EcoTaggedValue("Eco.DefaultStringRepresentation");

        /// <summary>The method is a trigger of the class's state machine.</summary>
        public static readonly EcoBoolTaggedValue IsTrigger = new EcoBoolTaggedValue("Eco.IsTrigger");
    }
}
