namespace Eco.Internal
{
    using System.Collections.Generic;
    using Borland.Delphi;
    using Eco.Internal.Units;
    using Eco.Ocl.Support;

    /// <summary>
    /// The installed operations by name; one name may have several overloads that differ in their
    /// parameters.
    /// </summary>
    [TUnitName("Eco.Internal.BoldOcl")]
    public class TBoldSymbolDictionary
    {
        private readonly Dictionary<string, List<IOclOperation>> fByName = new Dictionary<string, List<IOclOperation>>();
        private readonly List<IOclOperation> fAll = new List<IOclOperation>();

        /// <summary>A dictionary whose operations work with a support object.</summary>
        public TBoldSymbolDictionary(TBoldOclSymbolHelp help)
        {
            Help = help;
        }

        /// <summary>The support the operations work with.</summary>
        public TBoldOclSymbolHelp Help { get; }

        /// <summary>
        /// Installs an operation: an OclOperationBase is given the support and declares itself. An
        /// overload with the same parameter types as an installed one is an error.
        /// </summary>
        public void Add(IOclOperation operation)
        {
            if (operation is OclOperationBase op)
            {
                op.Install(Help);
            }
            if (!fByName.TryGetValue(operation.Name, out List<IOclOperation> overloads))
            {
                overloads = new List<IOclOperation>();
                fByName.Add(operation.Name, overloads);
            }
            foreach (IOclOperation other in overloads)
            {
                if (SameParameters(other, operation))
                {
                    throw new EBoldOCLError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boeDuplicateOverload), new object[] { -1, operation.Name }, EBoldOCLError.ErrorOptions.None);
                }
            }
            overloads.Add(operation);
            fAll.Add(operation);
        }

        /// <summary>All installed operations in the order they were installed.</summary>
        public IOclOperation[] GetOperations()
        {
            return fAll.ToArray();
        }

        /// <summary>The overloads of a name (empty when none).</summary>
        public IList<IOclOperation> Lookup(string name)
        {
            return fByName.TryGetValue(name, out List<IOclOperation> overloads) ? overloads : (IList<IOclOperation>)new IOclOperation[0];
        }

        private static bool SameParameters(IOclOperation a, IOclOperation b)
        {
            if (a.FormalParameters.Length != b.FormalParameters.Length || a.RepeatParameters != b.RepeatParameters)
            {
                return false;
            }
            for (int i = 0; i < a.FormalParameters.Length; i++)
            {
                if (!a.FormalParameters[i].IsSameType(b.FormalParameters[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
