/*
 * Weaves small compiled sources and checks the weaver's jobs. These are caching of [Cached]
 * getters, type and member rewrites from the XML config, a cached BSON companion for properties
 * synced with the Cached flag, and the local load and store instructions it emits. Basket is
 * shared by the caching tests, and its counters record how often each cached getter body runs.
 */
using System.Linq;
using Eco.Core.Controller;
using Eco.Fody.Utils;
using Eco.Shared.Serialization;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Xunit;
using static Eco.Fody.Tests.Weaving;

namespace Eco.Fody.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Total reads Apples and Pears; Summary reads Label and, through Total, both counts.
        /// </summary>
        private const string Basket = @"
using Eco.Core.Controller;
public class Basket
{
    public int Computed, Described;
    public int? Spare;
    public int Apples { get; set; }
    public int Pears { get; set; }
    public string Label { get; set; }
    [Cached] public int Total { get { Computed++; return Apples + Pears; } }
    [Cached] public string Summary { get { Described++; return Label + "": "" + Total; } }
}";

        [Fact]
        public void J1_WithoutRewritesTheCachingStillRuns()
        {
            var result = Weave(Basket);
            var basket = result.GetInstance("Basket");
            Set(basket, "Apples", 2);
            Get(basket, "Total");
            Get(basket, "Total");
            // Two reads of Total run its body once, and with no rewrite config no message mentions
            // a rewrite.
            Assert.Equal(1, ((dynamic)basket).Computed);
            Assert.DoesNotContain(result.Messages, m => m.Text.Contains("rewritten"));
        }

        [Fact]
        public void J2_TypeRewriteRepointsTypeAndRenamedMembers()
        {
            var result = Weave(
                "public static class Use { public static string Run() { var s = new System.Collections.Stack(); s.Push(\"a\"); s.Push(\"b\"); return s.GetType().Name + s.Pop() + s.Pop(); } }",
                "<Eco><TypeRewrite From='System.Collections.Stack' To='System.Collections.Queue, mscorlib'><MemberRewrite From='Push' To='Enqueue'/><MemberRewrite From='Pop' To='Dequeue'/></TypeRewrite></Eco>");
            // The config swaps Stack for Queue, and Push and Pop for Enqueue and Dequeue. So the
            // type name reads Queue, and the first-in item "a" comes out before "b".
            Assert.Equal("Queueab", result.Assembly.GetType("Use").GetMethod("Run").Invoke(null, null));
            Assert.Contains(result.Messages, m => m.Text == "System.Collections.Stack rewritten with System.Collections.Queue");
        }

        [Fact]
        public void J3_CachedGetterRunsOnceUntilAPropertyItReadsIsSet()
        {
            dynamic basket = Weave(Basket).GetInstance("Basket");
            basket.Apples = 2;
            basket.Pears = 3;
            basket.Label = "Fruit";
            // The first Summary read computes Total once; the second Summary read and the Total
            // read come from the caches.
            Assert.Equal("Fruit: 5", basket.Summary);
            Assert.Equal("Fruit: 5", basket.Summary);
            Assert.Equal(5, basket.Total);
            Assert.Equal(1, basket.Computed);
            Assert.Equal(1, basket.Described);

            // Setting Pears clears Total and, because Summary reads Total, Summary as well, so
            // each body runs a second time.
            basket.Pears = 10;
            Assert.Equal(12, basket.Total);
            Assert.Equal("Fruit: 12", basket.Summary);
            Assert.Equal(2, basket.Computed);
            Assert.Equal(2, basket.Described);

            // Setting Label clears only Summary; Total stays cached, so Computed stays 2.
            basket.Label = "Box";
            Assert.Equal("Box: 12", basket.Summary);
            Assert.Equal(2, basket.Computed);
        }

        [Fact]
        public void J4_SyncedPropertyGetsCachedBsonCompanion()
        {
            var result = Weave("using Eco.Core.Controller; using Eco.Shared.View; public class Item { [SyncToView(SyncFlags.Cached)] public string Name { get; set; } }");
            object item = result.GetInstance("Item");
            Set(item, "Name", "Axe");
            var cached = (BSONCachedValue)Get(item, "CachedName");
            // The companion returns the same cached object while Name is unchanged, and its bytes
            // equal the BSON of the value.
            Assert.Same(cached, Get(item, "CachedName"));
            Assert.Equal("\"Axe\"", cached.ToString());
            Assert.Equal(BsonManipulator.ToBson("Axe", null, true).ToBytes(), cached.Bytes);

            Set(item, "Name", "Saw");
            Assert.Equal("\"Saw\"", Get(item, "CachedName").ToString());
            // Name carries a marker attribute that names its companion.
            var marker = item.GetType().GetProperty("Name").GetCustomAttributes(typeof(BsonCachedPropertyAttribute), false).Cast<BsonCachedPropertyAttribute>().Single();
            Assert.Equal("CachedName", marker.CachedPropertyName);
        }

        [Fact]
        public void J5_LocalLoadsAndStoresPastIndexThree()
        {
            var body = new MethodBody(new MethodDefinition("M", MethodAttributes.Static, new TypeReference("System", "Void", null, null)));
            // 300 locals reach past the short forms. Index 3 has its own opcode, 4 takes the short
            // form that covers up to 255, and 299 needs the long form.
            var locals = Enumerable.Range(0, 300).Select(_ => new VariableDefinition(new TypeReference("System", "Int32", null, null, true))).ToList();
            locals.ForEach(body.Variables.Add);

            Assert.Equal(OpCodes.Ldloc_3, Instructions.Ldloc(locals[3]).OpCode);
            Assert.Equal(OpCodes.Ldloc_S, Instructions.Ldloc(locals[4]).OpCode);
            Assert.Same(locals[4], Instructions.Stloc(locals[4]).Operand);
            Assert.Equal(OpCodes.Stloc, Instructions.Stloc(locals[299]).OpCode);
            Assert.Same(locals[299], Instructions.Ldloc(locals[299]).Operand);
        }
    }
}
