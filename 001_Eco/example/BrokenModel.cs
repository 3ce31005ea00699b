namespace Eco.Example
{
    using Eco.UmlCodeAttributes;

    /// <summary>An object space whose model has a mistake: an association end points at a class no package of the model holds.</summary>
    [EcoSpace("Broken")]
    [EcoSpacePackage(typeof(BrokenPackage))]
    public class BrokenSpace
    {
    }

    /// <summary>Holds Invoice only; Ghost is left out.</summary>
    [UmlElement("Package")]
    [UmlMetaAttribute("ownedElement", typeof(Invoice))]
    public class BrokenPackage
    {
    }

    /// <summary>An invoice whose end Payer points at Ghost.</summary>
    [UmlElement]
    public class Invoice
    {
        /// <summary>Points at a class outside the model.</summary>
        [UmlElement]
        [UmlMetaAttribute("multiplicity", "0..1")]
        public Ghost Payer { get; set; }
    }

    /// <summary>A model class that no package of the model lists.</summary>
    [UmlElement]
    public class Ghost
    {
    }
}
