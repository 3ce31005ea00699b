/*
 * Emits IL to test, read and store a value that may be null, for either a reference type or a
 * Nullable<T>. Create returns one shared, method-less accessor for reference types; for
 * Nullable<T> it looks up the constructor, get_HasValue and GetValueOrDefault through TypeInfos.
 * For reference types the steps add nothing beyond the load or the stfld.
 */
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Collections.Generic;

namespace Eco.Fody.Utils
{
    public class NullableAccessor
    {
        private static readonly NullableAccessor ClassAccessor = new NullableAccessor(null, null, null);
        private readonly MethodReference? constructor;
        private readonly MethodReference? hasValueGetter;
        private readonly MethodReference? getValueOrDefault;

        /// <summary>
        /// Only a Nullable&lt;T&gt; accessor has a constructor, so null marks the shared
        /// reference-type accessor.
        /// </summary>
        public bool IsNullableValueType => this.constructor is not null;

        private NullableAccessor(MethodReference? constructor, MethodReference? hasValueGetter, MethodReference? getValueOrDefault)
        {
            this.constructor = constructor;
            this.hasValueGetter = hasValueGetter;
            this.getValueOrDefault = getValueOrDefault;
        }

        public static NullableAccessor Create(TypeInfos typeInfos, TypeReference nullableType)
        {
            if (!nullableType.IsValueType)
            {
                return ClassAccessor;
            }

            var typeSystem = typeInfos.TypeSystem;
            // A value type passed here must be a generic instance such as Nullable<int>, or the
            // cast throws.
            var nullableTypeResolver = ((GenericInstanceType)nullableType).AsResolver();
            // Members are described with the definition's generic parameter T, not the type
            // argument, as members of a generic type are declared.
            var valueTypeGenericResolver = ((GenericInstanceType)nullableType).ElementType.GenericParameters[0].AsResolver();

            var constructor = typeInfos.GetOrAddMethodReference(nullableTypeResolver, true, typeSystem.VoidReference.AsResolver(), ".ctor", valueTypeGenericResolver);
            var hasValueGetter = typeInfos.GetOrAddMethodReference(nullableTypeResolver, true, typeSystem.BooleanReference.AsResolver(), "get_HasValue");
            var getValueOrDefault = typeInfos.GetOrAddMethodReference(nullableTypeResolver, true, valueTypeGenericResolver, "GetValueOrDefault");

            return new NullableAccessor(constructor, hasValueGetter, getValueOrDefault);
        }

        public void PushTarget(Collection<Instruction> instructions, VariableDefinition variable)
        {
            // Instance calls on a struct need its address, so Nullable<T> locals are loaded with
            // ldloca.s, while references are loaded by value.
            instructions.Add(this.IsNullableValueType ? Instruction.Create(OpCodes.Ldloca_S, variable) : Instructions.Ldloc(variable));
        }

        public void PushTarget(Collection<Instruction> instructions, Instruction fieldOwner, FieldReference field)
        {
            instructions.Add(fieldOwner);
            if (this.IsNullableValueType)
            {
                // Replaces the owner on the stack with the field's address for the following call.
                instructions.Add(Instruction.Create(OpCodes.Ldflda, field));
            }
        }

        public void HasValue(Collection<Instruction> instructions)
        {
            // For reference types the loaded reference itself stays on the stack for a null test.
            if (this.IsNullableValueType)
            {
                instructions.Add(Instruction.Create(OpCodes.Call, this.hasValueGetter));
            }
        }

        public void GetValueOrDefault(Collection<Instruction> instructions)
        {
            if (this.IsNullableValueType)
            {
                instructions.Add(Instruction.Create(OpCodes.Call, this.getValueOrDefault));
            }
        }

        public void Assign(Collection<Instruction> instructions, FieldReference field)
        {
            if (this.IsNullableValueType)
            {
                // Wraps the T on the stack in a new Nullable<T> before storing; the owner must
                // already be beneath it.
                instructions.Add(Instruction.Create(OpCodes.Newobj, this.constructor));
            }

            instructions.Add(Instruction.Create(OpCodes.Stfld, field));
        }
    }
}
