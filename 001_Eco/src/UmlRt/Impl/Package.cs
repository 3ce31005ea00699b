namespace Eco.UmlRt.Impl
{
    /// <summary>A package of the runtime model: its classes, associations and nested packages.</summary>
    public class Package : SimpleUmlRtElementWithSystem, IPackage
    {
        /// <summary>Sets the name and the type system.</summary>
        public Package(string name, EcoTypeSystem typeSystem) : base(name, typeSystem)
        {
        }

        /// <summary>The model element's id.</summary>
        public string Id { get; set; }

        /// <summary>Classes owned by the package.</summary>
        public ClassifierCollection Classes { get; } = new ClassifierCollection();

        /// <summary>Associations owned by the package.</summary>
        public ElementList<UmlAssociation> Associations { get; } = new ElementList<UmlAssociation>();

        /// <summary>Packages nested in this one.</summary>
        public ElementList<Package> Packages { get; } = new ElementList<Package>();

        /// <summary>Nests a package here.</summary>
        public void AddPackage(Package package)
        {
            package.Package = this;
            Packages.Add(package);
        }

        /// <summary>Places a class in the package.</summary>
        public void AddClass(UmlClass umlClass)
        {
            umlClass.Package = this;
            Classes.Add(umlClass);
        }

        /// <summary>Places an association in the package.</summary>
        public void AddAssociation(UmlAssociation association)
        {
            association.Package = this;
            Associations.Add(association);
        }

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "Package";
    }
}
