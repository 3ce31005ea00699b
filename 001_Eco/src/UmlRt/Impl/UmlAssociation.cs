namespace Eco.UmlRt.Impl
{
    /// <summary>An association of the runtime model: two ends and, for a link class, the class of its links.</summary>
    public class UmlAssociation : SimpleUmlRtElementWithSystem
    {
        private readonly AssociationEndNormal[] ends = new AssociationEndNormal[2];

        /// <summary>Sets the name and registers the association with the type system.</summary>
        public UmlAssociation(string name, EcoTypeSystem typeSystem) : base(name, typeSystem)
        {
            typeSystem.AddAssociation(this);
        }

        /// <summary>The model element's id.</summary>
        public string Id { get; set; }

        /// <summary>The class of the association's link objects, or null.</summary>
        public UmlClass AssociationClass { get; set; }

        /// <summary>The end in slot 0 or 1, or null while unset.</summary>
        public AssociationEndNormal this[int index] => ends[index];

        /// <summary>Puts the end in slot 0 or 1.</summary>
        public void SetEnd(int index, AssociationEndNormal end)
        {
            ends[index] = end;
            end.Association = this;
        }

        /// <summary>Puts the end in the first empty slot; an association with two ends takes no third.</summary>
        public void SetFirstFreeEnd(AssociationEndNormal end)
        {
            if (ends[0] == null)
            {
                SetEnd(0, end);
            }
            else if (ends[1] == null)
            {
                SetEnd(1, end);
            }
            else
            {
                TypeSystem.InitializationError(true, Eco.Internal.Units.RTModelConst.sAssociationEndAlreadySet, Name, end.Name);
            }
        }

        /// <summary>The type system holding the association.</summary>
        public new EcoTypeSystem TypeSystem => (EcoTypeSystem)base.TypeSystem;

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "Association";
    }
}
