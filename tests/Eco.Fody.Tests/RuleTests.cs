/*
 * Checks which properties the weaver touches by reading the woven assembly's metadata with Cecil.
 * A property with a setter gets no cache, and only the Cached flag makes a companion. A second
 * weave adds nothing twice, and nested types are woven once. Weaving Eco.Core itself adds no
 * reference to itself, and generic types are left as they were.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Fody;
using Mono.Cecil;
using Xunit;
using static Eco.Fody.Tests.Weaving;

namespace Eco.Fody.Tests
{
    public class RuleTests
    {
        private static TypeDefinition Read(string path, string type)
        {
            // Reads from an in-memory copy of the file's bytes rather than from the file.
            return ModuleDefinition.ReadModule(new MemoryStream(File.ReadAllBytes(path))).GetType(type);
        }

        [Fact]
        public void CachedIsIgnoredWhenThePropertyHasASetter()
        {
            var result = Weave("using Eco.Core.Controller; public class A { [Cached] public int X { get; set; } }");
            // Cache fields end in k__Cache, and none is added here.
            Assert.DoesNotContain(Read(result.AssemblyPath, "A").Fields, f => f.Name.EndsWith("k__Cache"));
        }

        [Fact]
        public void OnlyTheCachedFlagMakesACompanion()
        {
            var result = Weave("using Eco.Core.Controller; using Eco.Shared.Networking; using Eco.Shared.View; public class A { [SyncToView] public int Plain { get; set; } [Eco(Flags = SyncFlags.Cached)] public int Named { get; set; } }");
            var names = Read(result.AssemblyPath, "A").Properties.Select(p => p.Name).ToList();
            // A plain SyncToView, without the Cached flag, gets no companion; the Eco attribute
            // with the Cached flag gets one.
            Assert.DoesNotContain("CachedPlain", names);
            Assert.Contains("CachedNamed", names);
        }

        [Fact]
        public void WeavingAgainMakesNoSecondCompanion()
        {
            var first = Weave("using Eco.Core.Controller; using Eco.Shared.View; public class A { [SyncToView(SyncFlags.Cached)] public int X { get; set; } }");
            var weaver = new ModuleWeaver { Config = XElement.Parse("<Eco/>") };
            // Runs the weaver again over the already woven output into a separate folder; the
            // result must still have one companion and one marker.
            var second = weaver.ExecuteTestRun(first.AssemblyPath, runPeVerify: false, folderName: "again");
            var type = Read(second.AssemblyPath, "A");
            Assert.Single(type.Properties, p => p.Name == "CachedX");
            Assert.Single(type.Properties.Single(p => p.Name == "X").CustomAttributes, a => a.AttributeType.Name == "BsonCachedPropertyAttribute");
        }

        [Fact]
        public void NestedTypesAreWovenOnce()
        {
            var result = Weave("using Eco.Core.Controller; public class Outer { public class Inner { public int Count; public int V { get; set; } [Cached] public int Twice { get { Count++; return V * 2; } } } }");
            // Cecil writes nested type names with a slash, and reflection with a plus. There is
            // one cache field, and Twice's body runs once over two reads.
            Assert.Single(Read(result.AssemblyPath, "Outer/Inner").Fields, f => f.Name.EndsWith("k__Cache"));

            dynamic inner = result.GetInstance("Outer+Inner");
            inner.V = 4;
            Assert.Equal(8, inner.Twice);
            Assert.Equal(8, inner.Twice);
            Assert.Equal(1, inner.Count);
        }

        [Fact]
        public void WeavingEcoCoreItselfAddsNoReferenceToItself()
        {
            // The source defines the marker attribute itself and is compiled as Eco.Core. The
            // weaver must therefore use that local type rather than add a reference to an Eco.Core
            // assembly.
            var result = Weave(
                "namespace Eco.Core.Controller { public class BsonCachedPropertyAttribute : System.Attribute { public BsonCachedPropertyAttribute(string name) { } } }" +
                "public class A { [Eco.Shared.Networking.Eco(Flags = Eco.Shared.View.SyncFlags.Cached)] public int X { get; set; } }",
                assemblyName: "Eco.Core");
            var module = Read(result.AssemblyPath, "A").Module;
            Assert.Contains(module.GetType("A").Properties, p => p.Name == "CachedX");
            Assert.DoesNotContain(module.AssemblyReferences, r => r.Name == "Eco.Core");
        }

        [Fact]
        public void PropertiesOfGenericTypesAreLeftAlone()
        {
            dynamic box = Weave("using Eco.Core.Controller; public class Box<T> { public int N; [Cached] public int Next => ++N; } public class Boxes { public static object Make() => new Box<string>(); }")
                .Assembly.GetType("Boxes").GetMethod("Make").Invoke(null, null);
            // Next is not cached in a generic type, so each read increments N: first 1, then 2.
            Assert.Equal(1, box.Next);
            Assert.Equal(2, box.Next);
        }
    }
}
