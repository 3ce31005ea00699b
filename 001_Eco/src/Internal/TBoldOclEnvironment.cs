namespace Eco.Internal
{
    using System.Collections.Generic;
    using Borland.Delphi;

    /// <summary>
    /// A scope of variable bindings: bindings are pushed and popped as a stack, and a name is
    /// looked up from the innermost binding outward, then in the parent scope.
    /// </summary>
    [TUnitName("Eco.Internal.BoldOclClasses")]
    public class TBoldOclEnvironment
    {
        private readonly TBoldOclEnvironment fParent;
        private readonly List<TBoldOclVariableBinding> fBindings = new List<TBoldOclVariableBinding>();

        /// <summary>A scope inside a parent scope (null for the outermost one).</summary>
        public TBoldOclEnvironment(TBoldOclEnvironment parent)
        {
            fParent = parent;
        }

        /// <summary>The number of bindings of this scope (not counting the parent's).</summary>
        public int Count
        {
            get { return fBindings.Count; }
        }

        /// <summary>The binding of a name, innermost first, or null.</summary>
        public TBoldOclVariableBinding Lookup(string name)
        {
            for (int i = fBindings.Count - 1; i >= 0; i--)
            {
                if (fBindings[i].VariableName == name)
                {
                    return fBindings[i];
                }
            }
            return fParent?.Lookup(name);
        }

        /// <summary>Adds a binding.</summary>
        public void pushBinding(TBoldOclVariableBinding binding)
        {
            fBindings.Add(binding);
        }

        /// <summary>Removes the innermost binding.</summary>
        public void popBinding()
        {
            fBindings.RemoveAt(fBindings.Count - 1);
        }
    }
}
