namespace Eco.Internal
{
    using System;
    using System.ComponentModel;
    using Borland.Delphi;

    /// <summary>An integer literal of a retrieve condition.</summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWIntLiteral : TBoldOLWLiteral
    {
        private readonly int fIntValue;

        /// <summary>A literal at a position.</summary>
        public TBoldOLWIntLiteral(int Position, int IntValue)
            : base(Position)
        {
            fIntValue = IntValue;
        }

        /// <summary>Visits the node as a node, a literal and an TBoldOLWIntLiteral.</summary>
        public override void AcceptVisitor(TBoldOLWNodeVisitor V)
        {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWIntLiteral(this);
        }

        /// <summary>The literal's value.</summary>
        [Browsable(false)]
        public int IntValue
        {
            get { return fIntValue; }
        }
    }
}
