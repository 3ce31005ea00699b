/*
 * Supplies the plain caching rules: a get-only property marked with CachedAttribute gets its
 * getter result stored unchanged. Nothing is converted or wrapped.
 */
using Eco.Fody.Extensions;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Eco.Fody.Caching
{
	internal class CachedPropertyProcessor : CachedPropertyProcessorBase
	{
		private static readonly QualifiedTypeName CachedAttributeTypeName = (QualifiedTypeName) "Eco.Core.Controller.CachedAttribute, Eco.Core";
		private readonly TypeReference cachedAttr;

		public CachedPropertyProcessor(TypeInfos typeInfos) : base(typeInfos)
		{
			typeInfos.TryGetTypeReference(CachedAttributeTypeName, out cachedAttr);
		}

		public override bool IsApplicable => cachedAttr != null;

		protected override bool ShouldMakeCached(PropertyDefinition property)
		{
			// A property with a setter never qualifies, even when it has the attribute.
			return property.SetMethod == null && property.HasCustomAttribute(cachedAttr);
		}

		protected override void AddCalculateValueInstructions(
			Mono.Collections.Generic.Collection<Instruction> instructions, 
			MethodDefinition sourceGetter)
		{
			// The getter's result is left on the stack as is. Value types are not boxed here.
			instructions.Add(Instruction.Create(OpCodes.Ldarg_0));
			instructions.Add(Instruction.Create(OpCodes.Call, sourceGetter));
		}
	}
}
