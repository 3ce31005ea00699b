namespace Eco.Internal
{
    using System;
    using System.ComponentModel;
    using Borland.Delphi;

    /// <summary>An enumeration literal (by name) of a retrieve condition.</summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWEnumLiteral : TBoldOLWLiteral
    {
        private readonly string fName;

        /// <summary>A literal at a position.</summary>
        public TBoldOLWEnumLiteral(int Position, string Name)
            : base(Position)
        {
            fName = Name;
        }

        /// <summary>Visits the node as a node, a literal and an TBoldOLWEnumLiteral.</summary>
        public override void AcceptVisitor(TBoldOLWNodeVisitor V)
        {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWEnumLiteral(this);
        }

        /// <summary>The literal's value.</summary>
        [Browsable(false)]
        public string Name
        {
            get { return fName; }
        }
    }
}
