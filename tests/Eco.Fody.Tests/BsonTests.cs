/*
 * Checks BsonManipulator conversions. Objects become documents of their properties, and a
 * reference back to an object already being written becomes null. With the last argument false, an
 * object is written as its type name. ToBytes gives the exact binary form.
 */
using System.Collections.Generic;
using Eco.Shared.Serialization;
using Eco.Shared.View;
using Xunit;

namespace Eco.Fody.Tests
{
    public class BsonTests
    {
        public class Node
        {
            public string Name { get; set; }
            public SyncFlags Flags { get; set; }
            public List<Node> Children { get; } = new List<Node>();
        }

        [Fact]
        public void ToBsonWritesObjectsAsDocumentsAndCutsCycles()
        {
            var root = new Node { Name = "root", Flags = SyncFlags.Cached };
            // The node lists itself, so that child is written as null.
            root.Children.Add(root);
            Assert.Equal("{\"Name\":\"root\",\"Flags\":1,\"Children\":[null]}", BsonManipulator.ToBson(root, null, true).ToString());
            Assert.Equal("\"Eco.Fody.Tests.BsonTests+Node\"", BsonManipulator.ToBson(root, null, false).ToString());
            // A float 2.5f and a bool keep their values inside the array.
            Assert.Equal("{\"a\":[1,2.5,true]}", BsonManipulator.ToBson(new Dictionary<string, object> { ["a"] = new object[] { 1, 2.5f, true } }, null, true).ToString());
        }

        [Fact]
        public void ToBytesWritesABsonDocument()
        {
            // Expected bytes for a lone value 10 wrapped in a document, and for a document whose
            // key "a" holds the array of true and null.
            Assert.Equal(new byte[] { 12, 0, 0, 0, 0x10, (byte)'v', 0, 10, 0, 0, 0, 0 }, BsonManipulator.ToBson(10, null, true).ToBytes());
            Assert.Equal(
                new byte[] { 20, 0, 0, 0, 0x04, (byte)'a', 0, 12, 0, 0, 0, 0x08, (byte)'0', 0, 1, 0x0A, (byte)'1', 0, 0, 0 },
                BSONValue.Document(new[] { new KeyValuePair<string, BSONValue>("a", BsonManipulator.ToBson(new object[] { true, null }, null, true)) }).ToBytes());
        }
    }
}
