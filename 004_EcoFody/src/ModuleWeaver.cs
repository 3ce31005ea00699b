/*
 * Fody entry point that reads type-rewrite rules from the weaver's XML config, applies them to the
 * module, and then runs cached-property weaving. Each TypeRewrite element gives From and To type
 * names, and its MemberRewrite children map member names. The referenced-type index is built
 * lazily on the first call to GetReferencedTypeInfos and reused by every later caller, so
 * rewriting and the later weaving work on the same lookup.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Fody;
using Eco.Fody.Caching;

namespace Eco.Fody
{
    public class ModuleWeaver : BaseModuleWeaver
    {
        private TypeInfos? typeInfos;

        public override IEnumerable<string> GetAssembliesForScanning()
        {
            return Array.Empty<string>();
        }

        public override void Execute()
        {
            var typeRewriters = new List<TypeRewriter>();
            foreach (var typeRewrite in Config.Elements("TypeRewrite"))
            {
                var typeRewriter = new TypeRewriter(
                    typeRewrite.Attribute("From").Value,
                    typeRewrite.Attribute("To").Value);

                foreach (var memberRewrite in typeRewrite.Elements("MemberRewrite"))
                {
                    // A repeated MemberRewrite From value overwrites the earlier mapping.
                    typeRewriter.MemberMapping[memberRewrite.Attribute("From").Value] = memberRewrite.Attribute("To").Value;
                }

                typeRewriters.Add(typeRewriter);
            }

            // The type index is not built at all when no rules are configured.
            if (typeRewriters.Count > 0)
            {
                RewriteTypes(typeRewriters);
            }

            var cachedPropertyWeaver = new CachedPropertiesWeaving();

            cachedPropertyWeaver.Apply(this);
        }

        public TypeInfos GetReferencedTypeInfos()
        {
            return typeInfos ??= TypeInfos.CollectReferences(this);
        }

        private void RewriteTypes(IEnumerable<TypeRewriter> typeRewriters)
        {
            var types = GetReferencedTypeInfos();
            foreach (var typeRewriter in typeRewriters)
            {
                typeRewriter.Rewrite(this, types);
            }
        }
    }
}
