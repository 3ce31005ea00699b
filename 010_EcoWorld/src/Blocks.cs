using System;
using System.Diagnostics.CodeAnalysis;
using Eco.Shared.Localization;
using Eco.Shared.Utils;
using Eco.Shared;
using Eco.Shared.Math;
using System.Collections.Generic;
using Eco.Shared.Serialization;
using System.Reflection;
using System.Linq;
using Eco.Shared.Networking;
using Eco.World.Blocks;
using Eco.World.Serializers;

#nullable enable

namespace Eco.World
{
    [Serialized]
    public abstract class TickableBlock : Block
    {
        #region Activity & Sleeping 
        public bool Asleep { get; set; }

        /// <summary>
        /// Blocks start asleep unless a subclass passes false.
        /// </summary>
        public TickableBlock(bool startAsleep = true) { this.Asleep = startAsleep; }
        public abstract void Tick(Vector3i worldPosition);
        #endregion
    }

    [Serialized]
    [SerializedWith(typeof(BlockSerializer<>), typeof(BlockMigrationSerializer<>))]
    public abstract class Block
    {
        public static Block Empty {get; private set;} = EmptyBlock.Instance;

        #region Attributes
        static Dictionary<Type, HashSet<Type>> blockTypeToAttributesHash = new Dictionary<Type, HashSet<Type>>();
        static Dictionary<Type, Dictionary<Type, BlockAttribute>> blockAttributes = new Dictionary<Type, Dictionary<Type, BlockAttribute>>();
        /// <summary>
        /// Stays null until Initialize runs; BlockTypesWithAttribute called before that throws.
        /// </summary>
        static Dictionary<Type,Type[]> attributeToTypes; // Multiple output types per attribute, because one block type can carry several attributes


        /// <summary>Used to get all types derived from block that have a particular BlockAttribute type attached (like Block.BlockTypesWithAttribute(typeof(ConveyorImportBlockAttribute)))</summary>
        public static IEnumerable<Type> BlockTypesWithAttribute(Type block)
        {
            // An attribute type no block carries yields an empty sequence rather than null.
            return attributeToTypes.GetOrDefault(block) ?? Enumerable.Empty<Type>();
        }

        /// <summary>Called once on server startup to fill dictionaries of blocks and their attributes at startup rather than during runtime. saves GC spikes!</summary>
        public static void Initialize()
        {
            var attributeToBlockTypes = new Dictionary<Type, List<Type>>();
            // Calling Initialize a second time throws, because the static dictionaries already
            // hold these types.
            foreach (var blockType in typeof(Block).DerivedTypes())
            {
                var attributes = System.Attribute.GetCustomAttributes(blockType, typeof(BlockAttribute));
                var attrTypes = new HashSet<Type>(attributes.Where(x => !((BlockAttribute)x).Unset).Select(ta => ta.GetType()));
                // Unset attributes are left out here, so Is and IsAny report false for them even
                // though Get still returns them from blockAttributes below.
                blockTypeToAttributesHash.Add(blockType, attrTypes);

                var attrs = new Dictionary<Type, BlockAttribute>();

                foreach (var attr in attributes)
                {
                    // Dictionary.Add throws on a repeated key, so a block type carrying two
                    // attributes of the same class fails Initialize.
                    attrs.Add(attr.GetType(), (BlockAttribute)attr);
                    // Unset attributes are indexed here as well, so BlockTypesWithAttribute can
                    // list types whose Is<T> is false.
                    attributeToBlockTypes.GetOrAdd(attr.GetType(), () => new List<Type>()).Add(blockType);
                }
                // Every concrete type gets an entry, even with no attributes; abstract block types
                // get none, so Get throws for them and Is(Type) is false.
                blockAttributes.Add(blockType, attrs);
            }
            // Built as arrays only after every block type is scanned, so lookups never see a
            // partly filled index.
            attributeToTypes = attributeToBlockTypes.ToDictionary(x => x.Key, x => x.Value.ToArray());
        }

        /// <summary>Returns true if this block has either an attribute of the first or second type mentioned</summary>
        public bool IsAny<T1, T2>() => blockTypeToAttributesHash[GetType()].Contains(typeof(T1)) ||
                                       blockTypeToAttributesHash[GetType()].Contains(typeof(T2));

        /// <summary> Returns true this instance's type contains the attribute type specified.</summary>
        public bool Is<T>() where T: BlockAttribute => blockTypeToAttributesHash[GetType()].Contains(typeof(T));

        /// <summary> Returns true if the block of type specified has the attribute type specified.</summary>
        public static bool Is<T>(Type blockType) where T: BlockAttribute => blockTypeToAttributesHash.GetOrDefault(blockType)?.Contains(typeof(T)) == true;

        /// <summary> Returns null if blockTypeToAttributes doesn't have the specified BlockAttribute type attached</summary>
        public T? Get<T>() where T: BlockAttribute => blockAttributes[GetType()].GetOrDefault(typeof(T)) as T;

        /// <summary> Returns false and null if blockTypeToAttributes doesn't have the specified BlockAttribute type attached</summary>
        public bool TryGet<T>(out T? blockAttribute) where T: BlockAttribute
        {
            blockAttribute = this.Get<T>();
            return blockAttribute != null;
        }

        /// <summary> Returns null if blockTypeToAttributes doesn't have the specified BlockAttribute type attached</summary>
        public static T? Get<T>(Type blockType) where T: BlockAttribute => blockAttributes[blockType].GetOrDefault(typeof(T)) as T;

        #endregion
    }


    public interface ITrackedBlock
    {
        //Trackable blocks need to handle their own placement & destruction, as the callbacks change based on the block type
        void Placed    (Vector3i worldPosition);
        void Destroyed (Vector3i worldPosition, Block replacement);
    }
}
