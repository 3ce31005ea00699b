/*
 * Bundles the property being cached, the field that stores its value, and the properties whose
 * changes must clear that field.
 */
using System.Collections.Generic;
using Mono.Cecil;

namespace Eco.Fody.Caching
{
	internal class CachedProperty
	{
		public PropertyDefinition Definition { get; }
		public FieldDefinition Field { get; }
		public List<PropertyDefinition> InvalidatorProperties { get; }
		
		public CachedProperty(
			PropertyDefinition definition, 
			FieldDefinition field, 
			List<PropertyDefinition> invalidateBy)
		{
			Definition = definition;
			Field = field;
			InvalidatorProperties = invalidateBy;
		}
	}
}
