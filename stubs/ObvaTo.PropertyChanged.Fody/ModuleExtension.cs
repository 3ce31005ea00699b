// Stand-in for the per-module extension of the forked PropertyChanged weaver
// (ObvaTo.PropertyChanged.Fody): the handlers it calls where a property setter assigns a field.
using System;
using System.Collections.Generic;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Collections.Generic;

namespace PropertyChanged.Fody.Extensions
{
    /// <summary>
    /// The hooks other weavers register for one module.
    /// </summary>
    public class ModuleExtension
    {
        private readonly List<Func<Collection<Instruction>, int, PropertyDefinition, List<PropertyDefinition>, int>> fieldAssignHandlers =
            new List<Func<Collection<Instruction>, int, PropertyDefinition, List<PropertyDefinition>, int>>();

        /// <summary>
        /// Registers a handler called after each field store in a property setter, with the
        /// setter's instructions, the index after the store, the property and the properties also
        /// notified; it inserts its code there and gives back the index after it.
        /// </summary>
        public void AddFieldAssignHandler(Func<Collection<Instruction>, int, PropertyDefinition, List<PropertyDefinition>, int> handler)
        {
            this.fieldAssignHandlers.Add(handler);
        }

        /// <summary>
        /// Calls the handlers at the field store before <paramref name="index"/>.
        /// </summary>
        internal int OnFieldAssigned(Collection<Instruction> instructions, int index, PropertyDefinition property, List<PropertyDefinition> alsoNotifyFor)
        {
            foreach (var handler in this.fieldAssignHandlers)
            {
                index = handler(instructions, index, property, alsoNotifyFor);
            }

            return index;
        }
    }
}
