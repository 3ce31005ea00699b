namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>
    /// let variable = value in expression: the variable is bound to the value while the single
    /// argument, the expression, is evaluated.
    /// </summary>
    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclLetOperation : TBoldOclOperation
    {
        /// <summary>The variable the let introduces.</summary>
        public TBoldOclVariableBinding variableBinding;

        /// <summary>The expression whose value the variable takes.</summary>
        public TBoldOclNode variableValue;

        /// <summary>Drops the element references of this node and its parts.</summary>
        public override void ClearReferencedValues()
        {
            base.ClearReferencedValues();
            if (variableBinding != null)
            {
                variableBinding.ClearReferencedValues();
            }
            if (variableValue != null)
            {
                variableValue.ClearReferencedValues();
            }
        }
    }
}
