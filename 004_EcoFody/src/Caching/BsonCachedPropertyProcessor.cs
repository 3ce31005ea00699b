/*
 * Decides which properties get a BSON-serialized cache and emits the IL that fills that cache. The
 * constructor resolves the SyncFlags enum, its Cached member and two sync attribute types.
 * Initialize then builds the ToBson, Cache and BsonCachedPropertyAttribute references that the
 * override hooks use, so it must run before them. A property qualifies when a sync attribute
 * carries the Cached flag. Its companion property is typed as the cached-value wrapper.
 */
using System.Linq;
using Eco.Fody.Extensions;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Eco.Fody.Caching
{
	internal class BsonCachedPropertyProcessor : CachedPropertyProcessorBase
	{
		private const string SyncFlagsTypeName = "Eco.Shared.View.SyncFlags";
		private const string SyncToViewAttributeTypeName = "Eco.Core.Controller.SyncToViewAttribute";
		private const string EcoAttributeTypeName = "Eco.Shared.Networking.EcoAttribute";
		private const string CachedFlag = "Cached";

		private static readonly QualifiedTypeName 
			BsonManipulatorTypeName = (QualifiedTypeName) "Eco.Shared.Serialization.BsonManipulator, Eco.Shared",
			BsonValueTypeName = (QualifiedTypeName) "Eco.Shared.Serialization.BSONValue, Eco.Shared",
			BsonCachedValueTypeName = (QualifiedTypeName) "Eco.Shared.Serialization.BSONCachedValue, Eco.Shared",
			NetClientInterfaceName = (QualifiedTypeName) "Eco.Shared.Networking.INetClient, Eco.Shared",
			BsonCachedPropertyAttributeTypeName = (QualifiedTypeName) "Eco.Core.Controller.BsonCachedPropertyAttribute, Eco.Core";

		private readonly global::Fody.TypeSystem typeSystem;
		private readonly TypeReference syncToViewAttr;
		private readonly TypeReference ecoAttr;
		/// <summary>
		/// Stays -1 when SyncFlags or its Cached member cannot be found, which makes IsApplicable
		/// false.
		/// </summary>
		private readonly int cachedFlagValue;
		private MethodReference? toBsonMethod;
		private MethodReference? bsonCachedValueFactoryMethod;
		private MethodReference? bsonCachedPropertyAttrCtor;

		public BsonCachedPropertyProcessor(TypeInfos typeInfos) : base(typeInfos)
		{
			typeSystem = typeInfos.TypeSystem;
			if(!typeInfos.TryGetTypeReference(SyncFlagsTypeName, out TypeReference? syncFlagsTypeRef) ||
				!syncFlagsTypeRef.TryGetEnumValue(CachedFlag, out cachedFlagValue))
			{
				cachedFlagValue = -1;
			}
			typeInfos.TryGetTypeReference(SyncToViewAttributeTypeName, out syncToViewAttr);
			typeInfos.TryGetTypeReference(EcoAttributeTypeName, out ecoAttr);
		}
		
		public override void Initialize()
		{
			base.Initialize();
			toBsonMethod = TypeInfos.GetOrAddMethodReference(
				BsonManipulatorTypeName, false,
				BsonValueTypeName, "ToBson", typeSystem.ObjectReference.AsResolver(),
				NetClientInterfaceName, typeSystem.BooleanReference.AsResolver());
			bsonCachedValueFactoryMethod = TypeInfos.GetOrAddMethodReference(
				BsonCachedValueTypeName, false,
				BsonCachedValueTypeName, "Cache", BsonValueTypeName);
			bsonCachedPropertyAttrCtor = TypeInfos.GetOrAddMethodReference(
				BsonCachedPropertyAttributeTypeName, true,
				typeSystem.VoidReference.AsResolver(), ".ctor", TypeInfos.TypeSystem.StringReference.AsResolver());
		}

		/// <summary>
		/// Needs the flag value and at least one of the two sync attribute types.
		/// </summary>
		public override bool IsApplicable => 
			cachedFlagValue >= 0 && (syncToViewAttr != null || ecoAttr != null);

		protected override bool ShouldMakeCached(PropertyDefinition property)
		{
			bool hasSyncFlag = false;
			foreach (CustomAttribute attribute in property.CustomAttributes)
			{
				TypeReference attributeType = attribute.AttributeType;
				// Each matching attribute overwrites hasSyncFlag, so the last SyncToView or Eco
				// attribute in the list decides the result.
				if (attributeType == syncToViewAttr || attributeType == ecoAttr)
				{
					// The flag may come from a constructor argument or a named property or field,
					// so all three sources are checked.
					var arguments = attribute.ConstructorArguments
						.Concat(attribute.Properties.Concat(attribute.Fields).Select(x => x.Argument));
					// The check is bitwise: if Cached were 4, an argument value of 6 gives 6 & 4 =
					// 4, which is nonzero, so the property qualifies.
					hasSyncFlag = arguments.Any(arg => arg.Type.FullName == SyncFlagsTypeName &&
						((int)arg.Value & cachedFlagValue) != 0);
				}
				else if (BsonCachedPropertyAttributeTypeName.Matches(attributeType))
				{
					return false;
				}
			}
			return hasSyncFlag;
		}
		
		protected override PropertyDefinition PrepareCachedPropertyDefinition(PropertyDefinition property)
		{
			// For example, a property named Value gets a companion named CachedValue.
			string propertyName = CachedFlag + property.Name;
			PropertyDefinition result = new PropertyDefinition(propertyName, PropertyAttributes.None, bsonCachedValueFactoryMethod.ReturnType);
			// The attribute names the companion on the source property, and it also makes
			// ShouldMakeCached refuse that property later.
			property.CustomAttributes.Add(new CustomAttribute(bsonCachedPropertyAttrCtor)
			{
				ConstructorArguments =
				{
					new CustomAttributeArgument(typeSystem.StringReference, propertyName)
				}
			});
			return result;
		}

		protected override void AddCalculateValueInstructions(
			Mono.Collections.Generic.Collection<Instruction> instructions, 
			MethodDefinition sourceGetter)
		{
			instructions.Add(Instruction.Create(OpCodes.Ldarg_0));
			instructions.Add(Instruction.Create(OpCodes.Call, sourceGetter));
			// ToBson takes an object, so a value-type getter result is boxed first.
			if(sourceGetter.ReturnType.IsValueType)
				instructions.Add(Instruction.Create(OpCodes.Box, sourceGetter.ReturnType));
			// Pushes null for the INetClient argument and true for the bool argument. Cache then
			// wraps the BSONValue, leaving one cached value on the stack.
			instructions.Add(Instruction.Create(OpCodes.Ldnull));
			instructions.Add(Instruction.Create(OpCodes.Ldc_I4_1));
			instructions.Add(Instruction.Create(OpCodes.Call, toBsonMethod));
			instructions.Add(Instruction.Create(OpCodes.Call, bsonCachedValueFactoryMethod));
		}
	}
}
