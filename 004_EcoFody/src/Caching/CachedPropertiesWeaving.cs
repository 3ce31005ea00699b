using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Collections.Generic;

namespace Eco.Fody.Caching
{
	public class CachedPropertiesWeaving
	{
		private readonly List<ICachedPropertyProcessor> processors = new List<ICachedPropertyProcessor>();
		private readonly Dictionary<PropertyDefinition, List<FieldDefinition>> cachedPropertiesDependencies = 
			new Dictionary<PropertyDefinition, List<FieldDefinition>>();
		
		/// <summary>
		/// Since PropertyChanged injection processes fields weaving as a part
		/// of property processing, it is necessary do it manually so that whatever property is changed
		/// instruction for invalidating property will removed afterwords.
		/// </summary>
		/// <returns>true if assignment handler is found. Otherwise false</returns>
		private bool AddFieldAssignHandler(ModuleDefinition moduleDefinition)
		{
			// The handler is connected through reflection to the PropertyChanged weaver that is
			// loaded in the same process. Without that weaver nothing is woven, because the cache
			// would never be cleared.
			Type? extensionsManagerType = Type.GetType("PropertyChanged.Fody.Extensions.ExtensionsManager, ObvaTo.PropertyChanged.Fody");
			if(extensionsManagerType == null) return false;
			
			// Each step takes a member name as it is written here. If one is missing, reflection
			// returns null and the next call throws.
			object? extensionsManagerDefault = extensionsManagerType
				.GetField("Default", BindingFlags.Static | BindingFlags.Public)
				.GetValue(null);

			PropertyInfo tryGetExtensionProperty = extensionsManagerType
				.GetProperty("Item", BindingFlags.Public | BindingFlags.Instance);
			object? extension = tryGetExtensionProperty
				.GetValue(extensionsManagerDefault, new object[] { moduleDefinition });
			
			Func<Collection<Instruction>, int, PropertyDefinition, List<PropertyDefinition>, int> 
				handleFieldAssign = HandleFieldAssign;
			
			extension.GetType()
				.GetMethod("AddFieldAssignHandler", BindingFlags.Instance | BindingFlags.Public)
				.Invoke(extension, new object[] { handleFieldAssign });
			
			return true;
		}

		private int HandleFieldAssign(
			Collection<Instruction> instructions, 
			int index,
			PropertyDefinition property, 
			List<PropertyDefinition> alsoNotifyFor)
		{
			return HandlePropertyFields(instructions, index, property);
		}
		
		/// <summary>
		/// After each write to a property that others depend on, every dependent cache field is set
		/// to null with a volatile store. The next read of that field then recomputes the value.
		/// Gives the index after the inserted code, so the caller can carry on from there.
		/// </summary>
		private int HandlePropertyFields(Collection<Instruction> instructions, int index, PropertyDefinition property)
		{
			if(!cachedPropertiesDependencies.TryGetValue(property, out List<FieldDefinition>? dependencies))
			{
				return index;
			}
		
			foreach(FieldDefinition dependency in dependencies)
			{
				// Four instructions are inserted for each reference-type dependency (three for a
				// value type), e.g. two reference-type dependencies move index forward by 8.
				instructions.Insert(index++, Instruction.Create(OpCodes.Ldarg_0));
				// A Nullable cache of a value type is emptied in place; null does not fit it.
				TypeReference storedType = dependency.FieldType is IModifierType modified ? modified.ElementType : dependency.FieldType;
				if(storedType.IsValueType)
				{
					instructions.Insert(index++, Instruction.Create(OpCodes.Ldflda, dependency));
					instructions.Insert(index++, Instruction.Create(OpCodes.Initobj, storedType));
					continue;
				}
				instructions.Insert(index++, Instruction.Create(OpCodes.Ldnull));
				instructions.Insert(index++, Instruction.Create(OpCodes.Volatile));
				instructions.Insert(index++, Instruction.Create(OpCodes.Stfld, dependency));
			}
			return index;
		}
		
		private bool Setup(ModuleWeaver weaver)
		{
			TypeInfos typeInfos = weaver.GetReferencedTypeInfos();

			// The BSON processor is added first, so it gets the first chance at each property.
			AddProcessorIfApplicable(new BsonCachedPropertyProcessor(typeInfos));
			AddProcessorIfApplicable(new CachedPropertyProcessor(typeInfos));
			
			if(processors.Count == 0)
				return false;

			// Gives false when the handler cannot be connected, and then Apply changes nothing.
			return AddFieldAssignHandler(weaver.ModuleDefinition);
		}

		private void AddProcessorIfApplicable(ICachedPropertyProcessor processor)
		{
			if(!processor.IsApplicable) return;
			processor.Initialize();
			processors.Add(processor);
		}

		public void Apply(ModuleWeaver weaver)
		{
			if(!Setup(weaver))
				return;

			foreach(TypeDefinition typeDefinition in weaver.ModuleDefinition.Types)
				ProcessCachedProperties(typeDefinition);
		}

		private void ProcessCachedProperties(TypeDefinition typeDefinition)
		{
			// A copy, since a processor may add a companion property to the type.
			foreach(PropertyDefinition property in typeDefinition.Properties.ToArray())
			{
				foreach(ICachedPropertyProcessor processor in processors)
				{
					// Only the first processor that accepts a property caches it, and break stops
					// the rest.
					if(!processor.TryCreateCachedProperty(property, out CachedProperty cachedProperty))
						continue;
					
					foreach(PropertyDefinition invalidator in cachedProperty.InvalidatorProperties)
					{
						// One invalidator may clear the caches of several properties, so its list
						// can collect fields from different cached properties.
						if (!cachedPropertiesDependencies.TryGetValue(invalidator, out var list))
						{
							cachedPropertiesDependencies[invalidator] = list = new List<FieldDefinition>();
						}
						list.Add(cachedProperty.Field);
					}
					break;
				}
			}
			
			if(!typeDefinition.HasNestedTypes)
				return;
			
			// Nested types are reached through this recursion only.
			foreach(TypeDefinition nestedTypeDef in typeDefinition.NestedTypes)
				ProcessCachedProperties(nestedTypeDef);
		}
	}
}
