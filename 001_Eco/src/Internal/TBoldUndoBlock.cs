namespace Eco.Internal
{
    using System.Collections;
    using System.IO;
    using Borland.Delphi;
    using Eco.Cache;
    using Eco.Services;

    /// <summary>
    /// A named undo block: the values objects had before the changes the block records, kept as a
    /// free-standing value space.
    /// </summary>
    [TUnitName("Eco.Internal.BoldUndoHandler")]
    public class TBoldUndoBlock : IUndoBlock
    {
        private readonly TBoldUndoBlockList fList;

        /// <summary>Sets the name, the list holding the block and its values (a new space when null).</summary>
        public TBoldUndoBlock(string name, TBoldUndoBlockList list, TBoldFreeStandingValueSpace valueSpace)
        {
            Name = name;
            fList = list;
            ValueSpace = valueSpace ?? new TBoldFreeStandingValueSpace();
        }

        /// <summary>The block's name.</summary>
        public string Name { get; set; }

        /// <summary>The values recorded.</summary>
        public TBoldFreeStandingValueSpace ValueSpace { get; }

        /// <summary>Whether the block holds values of the object.</summary>
        public bool Contains(Locator locator)
        {
            return ValueSpace.get_HasContentsForId(locator);
        }

        /// <summary>Whether the block holds values of any of the objects.</summary>
        public bool ContainsAny(ICollection locators)
        {
            foreach (Locator locator in locators)
            {
                if (Contains(locator))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Whether the blocks touch a common object, so their order matters.</summary>
        public bool IsDependentOn(TBoldUndoBlock other)
        {
            foreach (Locator locator in ValueSpace.AllLocators())
            {
                if (other.Contains(locator))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes in the values of another block. With overwrite the other block's values win (it
        /// recorded earlier states); otherwise only values this block lacks are taken.
        /// </summary>
        public void Merge(TBoldUndoBlock from, bool overwrite)
        {
            foreach (Locator locator in from.ValueSpace.AllLocators())
            {
                TBoldFreeStandingObjectContents source = from.ValueSpace.GetFSObjectContentsByObjectId(locator);
                bool existed = Contains(locator);
                TBoldFreeStandingObjectContents target = ValueSpace.GetEnsuredFSObjectContentsByObjectId(locator);
                if (overwrite || !existed)
                {
                    target.ApplyObjectContents(source, true);
                }
                else
                {
                    for (int i = 0; i < source.MemberCount; i++)
                    {
                        if (source[i] != null && target[i] == null)
                        {
                            target.EnsureMember(i).AssignContent(source[i]);
                        }
                    }
                }
            }
        }

        /// <summary>The block holds locators only through its value space, which goes with it.</summary>
        public void FreeLocators(ICache cache)
        {
        }

        /// <summary>Writes the block's name.</summary>
        public void DoSerialize(Stream target)
        {
            new BinaryWriter(target).Write(Name ?? string.Empty);
        }

        /// <summary>Reads the block's name.</summary>
        public void DoDeserialize(Stream source)
        {
            Name = new BinaryReader(source).ReadString();
        }
    }
}
