using System.Collections.Generic;
using System.Linq;
using Eco.Fody.Extensions;
using Eco.Fody.Utils;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;
using Mono.Collections.Generic;

namespace Eco.Fody.Caching
{
    /// <summary>
    /// The caching weave shared by the processors. The property that holds the cache gets a
    /// private volatile field and a getter that returns the field's value when it has one, and
    /// otherwise computes the value, stores it and returns it. The properties whose setters store
    /// a field that the computation reads become the invalidators that clear the cache field.
    /// </summary>
    internal abstract class CachedPropertyProcessorBase : ICachedPropertyProcessor
    {
        private const string NullableTypeName = "System.Nullable`1";

        /// <summary>
        /// Creates the processor over the module's reference table.
        /// </summary>
        protected CachedPropertyProcessorBase(TypeInfos typeInfos)
        {
            this.TypeInfos = typeInfos;
        }

        /// <summary>
        /// The module's reference table, shared with the other weaving steps.
        /// </summary>
        protected TypeInfos TypeInfos { get; }

        /// <inheritdoc />
        public abstract bool IsApplicable { get; }

        /// <inheritdoc />
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// True when the property asks for this kind of caching.
        /// </summary>
        protected abstract bool ShouldMakeCached(PropertyDefinition property);

        /// <summary>
        /// The property whose getter returns the cached value: the property itself unless a
        /// processor makes a companion.
        /// </summary>
        protected virtual PropertyDefinition PrepareCachedPropertyDefinition(PropertyDefinition property)
        {
            return property;
        }

        /// <summary>
        /// Adds the instructions that leave the value to cache on the stack, computed from
        /// <paramref name="sourceGetter"/> on this.
        /// </summary>
        protected abstract void AddCalculateValueInstructions(Collection<Instruction> instructions, MethodDefinition sourceGetter);

        /// <inheritdoc />
        public bool TryCreateCachedProperty(PropertyDefinition property, out CachedProperty cachedProperty)
        {
            cachedProperty = null;
            var getter = property.GetMethod;
            var type = property.DeclaringType;
            // Generic owners would need field references on the generic instance, which the
            // clearing code in setters does not make.
            if (getter == null || !getter.HasBody || getter.IsStatic || property.HasParameters || type.HasGenericParameters || !this.ShouldMakeCached(property))
            {
                return false;
            }

            var definition = this.PrepareCachedPropertyDefinition(property);
            var valueType = definition.PropertyType;
            if (valueType.ContainsGenericParameter || (valueType.IsGenericInstance && valueType.GetElementType().FullName == NullableTypeName))
            {
                return false;
            }

            MethodDefinition sourceGetter;
            MethodDefinition cachedGetter;
            if (definition == property)
            {
                // The original body moves to a private method; the getter then caches its result.
                sourceGetter = getter.CopyWithoutBody($"<{property.Name}>k__Compute");
                sourceGetter.Attributes = MethodAttributes.Private | MethodAttributes.HideBySig;
                sourceGetter.SetBodyUnsafe(getter.Body);
                MoveDebugInformation(getter, sourceGetter);
                type.Methods.Add(sourceGetter);
                cachedGetter = getter;
            }
            else
            {
                sourceGetter = getter;
                var access = getter.Attributes & MethodAttributes.MemberAccessMask;
                cachedGetter = new MethodDefinition("get_" + definition.Name, access | MethodAttributes.HideBySig | MethodAttributes.SpecialName, valueType);
                type.Methods.Add(cachedGetter);
                definition.GetMethod = cachedGetter;
                type.Properties.Add(definition);
            }

            // Value types are kept in a Nullable so that an empty cache can be told apart.
            var storedType = valueType.IsValueType ? this.TypeInfos.GetOrAddNullableTypeInfo(valueType).Type : valueType;
            var field = new FieldDefinition($"<{definition.Name}>k__Cache", FieldAttributes.Private, this.TypeInfos.MakeVolatileType(storedType));
            type.Fields.Add(field);

            this.WriteCachedGetter(cachedGetter, sourceGetter, field, storedType, valueType);
            cachedProperty = new CachedProperty(definition, field, FindInvalidators(type, sourceGetter));
            return true;
        }

        private void WriteCachedGetter(MethodDefinition getter, MethodDefinition sourceGetter, FieldDefinition field, TypeReference storedType, TypeReference valueType)
        {
            var body = getter.Body = new MethodBody(getter);
            body.InitLocals = true;
            var il = body.Instructions;
            var accessor = NullableAccessor.Create(this.TypeInfos, storedType);
            var cached = body.AddVariable(storedType);
            var result = body.AddVariable(valueType);
            var compute = Instruction.Create(OpCodes.Nop);

            il.Add(Instruction.Create(OpCodes.Ldarg_0));
            il.Add(Instruction.Create(OpCodes.Volatile));
            il.Add(Instruction.Create(OpCodes.Ldfld, field));
            il.Add(Instructions.Stloc(cached));
            accessor.PushTarget(il, cached);
            accessor.HasValue(il);
            il.Add(Instruction.Create(OpCodes.Brfalse, compute));
            accessor.PushTarget(il, cached);
            accessor.GetValueOrDefault(il);
            il.Add(Instruction.Create(OpCodes.Ret));

            il.Add(compute);
            this.AddCalculateValueInstructions(il, sourceGetter);
            il.Add(Instructions.Stloc(result));
            il.Add(Instruction.Create(OpCodes.Ldarg_0));
            il.Add(Instructions.Ldloc(result));
            accessor.Assign(il, field);
            il.Insert(il.Count - 1, Instruction.Create(OpCodes.Volatile));
            il.Add(Instructions.Ldloc(result));
            il.Add(Instruction.Create(OpCodes.Ret));
            body.OptimizeMacros();
        }

        /// <summary>
        /// The sequence points and scopes name the moved instructions, so they go with them.
        /// </summary>
        private static void MoveDebugInformation(MethodDefinition from, MethodDefinition to)
        {
            if (!from.DebugInformation.HasSequencePoints && from.DebugInformation.Scope == null)
            {
                return;
            }

            foreach (var point in from.DebugInformation.SequencePoints)
            {
                to.DebugInformation.SequencePoints.Add(point);
            }

            from.DebugInformation.SequencePoints.Clear();
            to.DebugInformation.Scope = from.DebugInformation.Scope;
            from.DebugInformation.Scope = null;
        }

        /// <summary>
        /// The properties of the type whose setters store a field of the type that the source
        /// getter reads, directly or through other methods of the type.
        /// </summary>
        private static List<PropertyDefinition> FindInvalidators(TypeDefinition type, MethodDefinition sourceGetter)
        {
            var fieldsRead = new HashSet<FieldDefinition>();
            CollectFieldsRead(type, sourceGetter, fieldsRead, new HashSet<MethodDefinition>());
            return type.Properties
                .Where(p => p.SetMethod != null && p.SetMethod.HasBody && p.SetMethod.Body.Instructions
                    .Any(i => i.OpCode.Code == Code.Stfld && i.Operand is FieldDefinition f && fieldsRead.Contains(f)))
                .ToList();
        }

        private static void CollectFieldsRead(TypeDefinition type, MethodDefinition method, HashSet<FieldDefinition> fieldsRead, HashSet<MethodDefinition> visited)
        {
            if (!method.HasBody || !visited.Add(method))
            {
                return;
            }

            foreach (var instruction in method.Body.Instructions)
            {
                var code = instruction.OpCode.Code;
                if ((code == Code.Ldfld || code == Code.Ldflda) && instruction.Operand is FieldDefinition field && field.DeclaringType == type)
                {
                    fieldsRead.Add(field);
                }
                else if (instruction.Operand is MethodDefinition called && called.DeclaringType == type)
                {
                    CollectFieldsRead(type, called, fieldsRead, visited);
                }
            }
        }
    }
}
