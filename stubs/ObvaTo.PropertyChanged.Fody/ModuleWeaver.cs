// Stand-in for the weaver of the forked PropertyChanged weaver (ObvaTo.PropertyChanged.Fody): it
// only weaves what the registered field-assign handlers add to property setters.
using System.Collections.Generic;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;
using PropertyChanged.Fody.Extensions;

namespace PropertyChanged.Fody
{
    /// <summary>
    /// Calls the module's field-assign handlers after every store to a field of the type in each
    /// property setter.
    /// </summary>
    public class ModuleWeaver : BaseModuleWeaver
    {
        /// <inheritdoc />
        public override IEnumerable<string> GetAssembliesForScanning()
        {
            return new string[0];
        }

        /// <inheritdoc />
        public override void Execute()
        {
            var extension = ExtensionsManager.Default[this.ModuleDefinition];
            foreach (var type in this.ModuleDefinition.GetTypes())
            {
                foreach (var property in type.Properties)
                {
                    var setter = property.SetMethod;
                    if (setter == null || !setter.HasBody)
                    {
                        continue;
                    }

                    setter.Body.SimplifyMacros();
                    var instructions = setter.Body.Instructions;
                    for (var index = 0; index < instructions.Count; index++)
                    {
                        if (instructions[index].OpCode.Code != Code.Stfld || !(instructions[index].Operand is FieldReference field) || field.DeclaringType.Resolve() != type)
                        {
                            continue;
                        }

                        var after = extension.OnFieldAssigned(instructions, index + 1, property, new List<PropertyDefinition>());
                        var touched = instructions.Skip(index + 1).Take(after - index - 1).Select(i => i.Operand).OfType<FieldReference>().Select(f => f.Name).Distinct().ToList();
                        if (touched.Count > 0)
                        {
                            this.WriteInfo($"{type.FullName}.{property.Name} setter, after storing {field.Name}: handlers added code for {string.Join(", ", touched)}");
                        }

                        index = after - 1;
                    }

                    setter.Body.OptimizeMacros();
                }
            }
        }
    }
}
