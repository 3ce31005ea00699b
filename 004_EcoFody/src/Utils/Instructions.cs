/*
 * Emits the shortest ldloc or stloc form for a local. Indexes 0 to 3 use the dedicated opcodes, 4
 * to 255 the .s form with a one-byte operand, and 256 or more the long form; for example, index 7
 * gives ldloc.s and index 300 plain ldloc.
 */
using Mono.Cecil.Cil;

namespace Eco.Fody.Utils
{
    public static class Instructions
    {
        public static Instruction Ldloc(VariableDefinition variable)
        {
            var index = variable.Index;
            checked
            {
                return index switch
                {
                    >= 256 => Instruction.Create(OpCodes.Ldloc, variable),
                    0 => Instruction.Create(OpCodes.Ldloc_0),
                    1 => Instruction.Create(OpCodes.Ldloc_1),
                    2 => Instruction.Create(OpCodes.Ldloc_2),
                    3 => Instruction.Create(OpCodes.Ldloc_3),
                    int _ => Instruction.Create(OpCodes.Ldloc_S, variable)
                };
            }
        }

        /// <summary>
        /// Uses the same index ranges as Ldloc.
        /// </summary>
        public static Instruction Stloc(VariableDefinition variable)
        {
            var index = variable.Index;
            checked
            {
                return index switch
                {
                    >= 256 => Instruction.Create(OpCodes.Stloc, variable),
                    0 => Instruction.Create(OpCodes.Stloc_0),
                    1 => Instruction.Create(OpCodes.Stloc_1),
                    2 => Instruction.Create(OpCodes.Stloc_2),
                    3 => Instruction.Create(OpCodes.Stloc_3),
                    int _ => Instruction.Create(OpCodes.Stloc_S, variable)
                };
            }
        }
    }
}
