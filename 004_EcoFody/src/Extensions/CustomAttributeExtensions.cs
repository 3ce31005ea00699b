/*
 * Helpers over Mono.Cecil custom attributes: checking whether a provider carries an attribute of a
 * given type, and cloning an attribute from its constructor and raw blob.
 */
using Mono.Cecil;

namespace Eco.Fody.Extensions
{
    public static class CustomAttributeExtensions
    {
        public static bool HasCustomAttribute(this ICustomAttributeProvider provider, TypeReference attributeType)
        {
            foreach (var customAttribute in provider.CustomAttributes)
            {
                if (customAttribute.AttributeType == attributeType)
                    return true;
            }

            return false;
        }

        public static CustomAttribute Copy(this CustomAttribute attr) => new CustomAttribute(attr.Constructor, attr.GetBlob());
    }
}
