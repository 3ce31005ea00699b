/*
 * Reads enum member constants and looks up methods by name on Cecil type definitions. The lookup
 * can also walk base types.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Mono.Cecil;

namespace Eco.Fody.Extensions
{
	public static class TypeExtensions
	{
		public static bool TryGetEnumValue<T>(
			this TypeReference reference, 
			string fieldName,
			[MaybeNullWhen(false)] out T value)
		{
			if(!TryGetEnumValue(reference, fieldName, out object objValue))
			{
				value = default;
				return false;
			}
			// The cast throws if T does not match the constant's stored type.
			value = (T) objValue;
			return true;
		}
		
		public static bool TryGetEnumValue(
			this TypeReference reference, 
			string fieldName,
			[MaybeNullWhen(false)] out object value)
		{
			TypeDefinition? type = reference.Resolve();
			// A type that cannot be resolved gives false and a null value.
			if(type == null) return (value = null) != null;
			return TryGetEnumValue(type, fieldName, out value);
		}
		
		public static bool TryGetEnumValue(
			this TypeDefinition type, 
			string fieldName,
			[MaybeNullWhen(false)] out object value)
		{
			// A missing member, or a field without a constant, gives null and so false.
			object? result = type.Fields.FirstOrDefault(f => f.Name == fieldName)?.Constant;
			return (value = result) != null;
		}
		
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static MethodDefinition GetMethod(
			this TypeDefinition type, 
			string methodName, 
			bool includeInherited)
		{
			return includeInherited
				? type.GetMethodRecursive(methodName)
				: type.GetOwnMethod(methodName);
		}
		
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static MethodDefinition GetOwnMethod(
			this TypeDefinition type, 
			string methodName)
		{
			// SingleOrDefault throws when overloads share the name.
			return type.Methods.SingleOrDefault(m => m.Name == methodName);
		}

		private static MethodDefinition GetMethodRecursive(
			this TypeDefinition type, 
			string methodName)
		{
			// Walks up the base types until a method matches. It returns null at a root type or at
			// a base that cannot be resolved.
			MethodDefinition? ownMethod = type.GetOwnMethod(methodName);
			if(ownMethod != null) return ownMethod;
			TypeReference baseTypeReference = type.BaseType;
			if(baseTypeReference == null) return null;
			TypeDefinition? baseTypeDef = baseTypeReference.Resolve();
			if(baseTypeDef == null) return null;
			return baseTypeDef.GetMethodRecursive(methodName);
		}
	}
}
