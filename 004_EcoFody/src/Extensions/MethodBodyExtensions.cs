/*
 * Creates a local variable of the given type, appends it to the method body's variables and
 * returns it for use in emitted IL.
 */
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Eco.Fody.Extensions
{
    public static class MethodBodyExtensions
    {
        public static VariableDefinition AddVariable(this MethodBody body, TypeReference type)
        {
            var variableDefinition = new VariableDefinition(type);
            body.Variables.Add(variableDefinition);
            return variableDefinition;
        }
    }
}
