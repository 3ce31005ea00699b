/*
 * Keeps an ordered list of undo blocks for an owning handler, with the last entry serving as the
 * top (current) block. Lookups by name scan the list linearly and come in two forms: one returns
 * null when nothing matches, and an asserted form throws ArgumentException. Moves and merges are
 * allowed only after dependency checks against the blocks in between. RemoveBlock, MoveToTop,
 * MoveBlock and MergeBlocks first call the owner's EnsureNotInTransaction. Removing a block
 * through InternalRemoveAndFree or Clear frees its locators in the owner's cache. DoSerialize and
 * DoDeserialize write and read the list as a count followed by each block's own data.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Eco.Cache;
using Eco.Internal.Units;
using Eco.Services;

namespace Eco.Internal {
	[TUnitName("Eco.Internal.BoldUndoHandler")]
	public sealed partial class TBoldUndoBlockList : IUndoBlockList, IEnumerable {
		/// <summary>
		/// Ordered TBoldUndoBlock entries; the element at Count - 1 is what CurrentBlock and
		/// TopBlock return.
		/// </summary>
		ArrayList fList;
		/// <summary>
		/// Handler that supplies the transaction check and the Cache used when block locators are
		/// freed.
		/// </summary>
		TBoldUndoHandler fOwner;

		public IEnumerator GetEnumerator() {
			return fList.GetEnumerator();
		}

		/// <summary>
		/// Throws if newName already exists, even when it equals oldName, and the asserted indexer
		/// throws if oldName is absent; no transaction check is made here.
		/// </summary>
		public void RenameBlock(string oldName, string newName) {
			if (GetBlocksByName(newName) != null) {
				throw new ArgumentException(Borland.Delphi.Units.System.LoadResString(typeof (Eco.Internal.Units.UndoConst), "Eco.Internal.UndoConst:sCannotRenameBlock"));
			}
			TBoldUndoBlock block = this [oldName];
			block.Name = newName;
		}

		/// <summary>
		/// Removal happens only when the block could be moved to the top; otherwise this returns
		/// false and the list is unchanged.
		/// </summary>
		public bool RemoveBlock(string blockName) {
			fOwner.EnsureNotInTransaction();
			return InternalRemoveBlock2(blockName);
		}

		/// <summary>
		/// MoveBlock repeats the dependency check and throws InvalidOperationException if the block
		/// depends on any block above it.
		/// </summary>
		public void MoveToTop(string blockName) {
			fOwner.EnsureNotInTransaction();
			MoveBlock(AssertedIndexOf(blockName), fList.Count - 1);
		}

		/// <summary>
		/// The loop does not stop at a match, so with repeated names the highest index is returned;
		/// -1 means not found.
		/// </summary>
		public int IndexOf(string blockName) {
			int result = -1;
			int last = fList.Count - 1;
			for (int index = 0; index <= last; index++) {
				if (Borland.Delphi.Units.System.WStrCmp(get_Item(index).Name, blockName) == 0) {
					result = index;
				}
			}
			return result;
		}

		/// <summary>
		/// Both indices must be valid, or ArgumentException is thrown. The moved block may not
		/// depend on any block it would pass, including the target. For example, curIndex 1 and
		/// newIndex 3 checks blocks 2 and 3, while equal indices return true without any loop.
		/// </summary>
		public bool CanMoveBlock(int curIndex, int newIndex) {
			TBoldUndoBlock movedBlock = get_AssertedBlocksByIndex(curIndex);
			TBoldUndoBlock targetBlock = get_AssertedBlocksByIndex(newIndex);
			bool result = curIndex == newIndex || !movedBlock.IsDependentOn(targetBlock);
			if (result) {
				if (curIndex < newIndex) {
					for (int index = curIndex + 1; index <= newIndex; index++) {
						result = !movedBlock.IsDependentOn(get_BlocksbyIndex(index));
						if (!result) {
							break;
						}
					}
				} else {
					for (int index = curIndex - 1; index >= newIndex; index--) {
						result = !movedBlock.IsDependentOn(get_BlocksbyIndex(index));
						if (!result) {
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Only blocks strictly between the two indices are checked. When the source lies below,
		/// the source is tested; when it lies above, the destination is tested. For example, cur 4
		/// and new 1 tests the destination against blocks 3 and 2, and adjacent indices give true.
		/// </summary>
		public bool CanMergeBlock(int curIndex, int newIndex) {
			bool result = true;
			TBoldUndoBlock sourceBlock = get_AssertedBlocksByIndex(curIndex);
			TBoldUndoBlock destinationBlock = get_AssertedBlocksByIndex(newIndex);
			if (curIndex < newIndex) {
				for (int index = curIndex + 1; index <= newIndex - 1; index++) {
					result = !sourceBlock.IsDependentOn(get_BlocksbyIndex(index));
					if (!result) {
						break;
					}
				}
			} else if (curIndex > newIndex) {
				for (int index = curIndex - 1; index >= newIndex + 1; index--) {
					result = !destinationBlock.IsDependentOn(get_BlocksbyIndex(index));
					if (!result) {
						break;
					}
				}
			}
			return result;
		}

		public IUndoBlock get_Item(int index) {
			return get_BlocksbyIndex(index);
		}

		public IUndoBlock get_Item(string name) {
			return get_BlocksByName(name);
		}

		public IUndoBlock get_TopBlock() {
			return CurrentBlock;
		}

		public int Count {
			get { return fList.Count; }
		}

		/// <summary>
		/// Inserting after RemoveAt means newIndex is the final position: moving 0 to 2 in [A,B,C]
		/// gives [B,C,A].
		/// </summary>
		public void MoveBlock(int curIndex, int newIndex) {
			fOwner.EnsureNotInTransaction();
			if (!CanMoveBlock(curIndex, newIndex)) {
				throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResString(typeof (Eco.Internal.Units.UndoConst), "Eco.Internal.UndoConst:sCannotMoveBlock"));
			}
			object blockObj = fList [curIndex];
			fList.RemoveAt(curIndex);
			fList.Insert(newIndex, blockObj);
		}

		public void MergeBlocks(string DestinationBlockName, string SourceBlockName) {
			fOwner.EnsureNotInTransaction();
			InternalMergeBlocks(DestinationBlockName, SourceBlockName);
		}

		/// <summary>
		/// Out-of-range indices yield null rather than an exception; the Asserted variants turn
		/// null into ArgumentException.
		/// </summary>
		TBoldUndoBlock GetBlocksByIndex(int Index) {
			TBoldUndoBlock result;
			if (Index >= 0 && Index < fList.Count) {
				result = (TBoldUndoBlock)fList [Index];
			} else {
				result = null;
			}
			return result;
		}

		TBoldUndoBlock GetBlocksByName(string BlockName) {
			int index = IndexOf(BlockName);
			TBoldUndoBlock result;
			if (index != -1) {
				result = (TBoldUndoBlock)fList [index];
			} else {
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Because of EnsureNotEmpty, reading the current block of an empty list adds an unnamed
		/// block as a side effect.
		/// </summary>
		TBoldUndoBlock GetCurrentBlock() {
			EnsureNotEmpty();
			return (TBoldUndoBlock)fList [Count - 1];
		}

		TBoldUndoBlock GetAssertedBlocksByName(string BlockName) {
			TBoldUndoBlock result = get_BlocksByName(BlockName);
			if (result == null) {
				string message = Borland.Delphi.Units.System.LoadResString(typeof (Eco.Internal.Units.UndoConst), "Eco.Internal.UndoConst:sNoSuchBlock");
				throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, message, BlockName));
			}
			return result;
		}

		TBoldUndoBlock GetAssertedBlocksByIndex(int Index) {
			TBoldUndoBlock result = get_BlocksbyIndex(Index);
			if (result == null) {
				string message = Borland.Delphi.Units.System.LoadResString(typeof (Eco.Internal.Units.UndoConst), "Eco.Internal.UndoConst:sNoBlockWithIndex");
				throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, message, Index));
			}
			return result;
		}

		/// <summary>
		/// Both names resolve through the asserted indexer, so a missing name throws before the
		/// merge check. The Merge flag is true when the destination lies above the source. The
		/// source is then dropped with InternalRemoveBlock, which does not free its locators.
		/// </summary>
		public void InternalMergeBlocks(string DestinationBlockName, string SourceBlockName) {
			TBoldUndoBlock result = this [DestinationBlockName];
			TBoldUndoBlock fromBlock = this [SourceBlockName];
			if (!CanMergeBlock(IndexOf(SourceBlockName), IndexOf(DestinationBlockName))) {
				throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResString(typeof (Eco.Internal.Units.UndoConst), "Eco.Internal.UndoConst:sCannotMergeBlock"));
			}
			result.Merge(fromBlock, (IndexOf(DestinationBlockName) > IndexOf(SourceBlockName)));
			InternalRemoveBlock(SourceBlockName);
		}

		/// <summary>
		/// Uses the freeing removal, and only when CanMoveToTop allows it.
		/// </summary>
		public bool InternalRemoveBlock2(string blockName) {
			int index = AssertedIndexOf(blockName);
			bool Result = CanMoveToTop(index);
			if (Result) {
				InternalRemoveAndFree(index);
			}
			return Result;
		}

		[IndexerName("AssertedBlocksByName")]
		[Browsable(false)]
		public TBoldUndoBlock this[string BlockName] {
			get {
				return GetAssertedBlocksByName(BlockName);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public TBoldUndoBlock get_AssertedBlocksByIndex(int Index) {
			return GetAssertedBlocksByIndex(Index);
		}

		public int AssertedIndexOf(string BlockName) {
			int result = IndexOf(BlockName);
			if (result == -1) {
				string message = Borland.Delphi.Units.System.LoadResString(typeof (Eco.Internal.Units.UndoConst), "Eco.Internal.UndoConst:sNoSuchBlock");
				throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, message, BlockName));
			}
			return result;
		}

		/// <summary>
		/// Only removes the entry: locators are not freed and no transaction check is made.
		/// </summary>
		public void InternalRemoveBlock(string BlockName) {
			fList.RemoveAt(AssertedIndexOf(BlockName));
		}

		/// <summary>
		/// Detaches the block from the list first, then frees its locators against the owner's
		/// cache.
		/// </summary>
		public void InternalRemoveAndFree(int index) {
			TBoldUndoBlock undoBlock = (TBoldUndoBlock)fList [index];
			fList.RemoveAt(index);
			undoBlock.FreeLocators(fOwner.Cache);
		}

		/// <summary>
		/// Returns true at the first block that contains the locator.
		/// </summary>
		public bool Contains(Locator l) {
			int last = Count - 1;
			for (int index = 0; index <= last; index++) {
				if (get_BlocksbyIndex(index).Contains(l)) {
					return true;
				}
			}
			return false;
		}

		public void EnsureNotEmpty() {
			if (Count == 0) {
				AddBlock(Borland.Delphi.Units.System.LoadResString(typeof (Eco.Internal.Units.UndoConst), "Eco.Internal.UndoConst:sUnnamedBlockName"), null);
			}
		}

		/// <summary>
		/// Walks from the top down. When a block holds any of the locators, it is carried step by
		/// step to index 0 and then removed and freed. These calls go through MergeBlocks and
		/// MoveBlock, so the owner's transaction check applies.
		/// </summary>
		public void RemoveAllDependentBlocks(ICollection locatorList) {
			int blockIndex = Count - 1;
			while (blockIndex >= 0) {
				if (get_BlocksbyIndex(blockIndex).ContainsAny(locatorList)) {
					// At each step the carried content sits at index. If it depends on its
					// predecessor it is merged into index - 1 and the list shrinks, so blockIndex
					// is decremented; otherwise the two swap. For example, in [A,B,C] with an
					// independent C, C moves to 1, then to 0, and is then removed.
					for (int index = blockIndex; index >= 1; index--) {
						if (get_BlocksbyIndex(index).IsDependentOn(get_BlocksbyIndex(index - 1))) {
							MergeBlocks(get_BlocksbyIndex(index - 1).Name, get_BlocksbyIndex(index).Name);
							blockIndex--;
						} else {
							MoveBlock(index, index - 1);
						}
					}
					InternalRemoveAndFree(0);
				}
				blockIndex--;
			}
		}

		public TBoldUndoBlockList(TBoldUndoHandler handler):
			base() {
			fOwner = handler;
			fList = new ArrayList();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public TBoldUndoBlock get_BlocksbyIndex(int Index) {
			return GetBlocksByIndex(Index);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public TBoldUndoBlock get_BlocksByName(string BlockName) {
			return GetBlocksByName(BlockName);
		}

		/// <summary>
		/// ValueSpace may be null. A duplicate name raises InvalidOperationException, with a
		/// message built from the type name, "AddBlock" and the name.
		/// </summary>
		public TBoldUndoBlock AddBlock(string BlockName, [DefaultParameterValue(null)] TBoldFreeStandingValueSpace ValueSpace) {
			TBoldUndoBlock result;
			if (GetBlocksByName(BlockName) == null) {
				result = new TBoldUndoBlock(BlockName, this, ValueSpace);
				fList.Add(result);
			} else {
				string message = Borland.Delphi.Units.System.LoadResString(typeof (Eco.Internal.Units.UndoConst), "Eco.Internal.UndoConst:sNameInUse");
				throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, message, this.GetType().Name, "AddBlock", BlockName));
			}
			return result;
		}

		/// <summary>
		/// The top is the last index, so this checks that the block does not depend on anything
		/// above it.
		/// </summary>
		public bool CanMoveToTop(int CurIndex) {
			return CanMoveBlock(CurIndex, fList.Count - 1);
		}

		/// <summary>
		/// Folds from the top down, merging each block into its predecessor with flag true, until
		/// one block remains. There is no dependency or transaction check, and an empty or
		/// single-entry list is left as it is.
		/// </summary>
		public void MergeAll() {
			for (int index = Count - 1; index > 0; index--) {
				TBoldUndoBlock fromBlock = get_BlocksbyIndex(index);
				get_BlocksbyIndex(index - 1).Merge(fromBlock, true);
				InternalRemoveBlock(fromBlock.Name);
			}
		}

		/// <summary>
		/// A fresh list is installed before the old blocks' locators are freed, so the list is
		/// already empty while freeing runs.
		/// </summary>
		public void Clear() {
			ArrayList oldList = fList;
			fList = new ArrayList();
			foreach (TBoldUndoBlock undoBlock in oldList) {
				undoBlock.FreeLocators(fOwner.Cache);
			}
		}

		/// <summary>
		/// Format: an Int32 count, then each block writing its own data directly to the same
		/// stream.
		/// </summary>
		public void DoSerialize(Stream target) {
			BinaryWriter writer = new BinaryWriter(target);
			writer.Write(Count);
			foreach (TBoldUndoBlock undoBlock in fList) {
				undoBlock.DoSerialize(target);
			}
		}

		/// <summary>
		/// Appends to the existing blocks rather than replacing them. Each block starts with an
		/// empty name that its DoDeserialize fills in, and no duplicate-name check is made.
		/// </summary>
		public void DoDeserialize(Stream source) {
			BinaryReader reader = new BinaryReader(source);
			int blockCount = reader.ReadInt32();
			for (int index = 0; index < blockCount; index++) {
				TBoldUndoBlock blk = new TBoldUndoBlock("", this, null);
				blk.DoDeserialize(source);
				fList.Add(blk);
			}
		}

		[Browsable(false)]
		public TBoldUndoBlock CurrentBlock {
			get {
				return GetCurrentBlock();
			}
		}

		[Browsable(false)]
		public TBoldUndoHandler Owner {
			get {
				return fOwner;
			}
		}

		public void Free() {
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ClassHandle))]
		public ClassHandle ClassType() {
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// These class-level helpers cast the factory to ClassHandle and delegate to TObjectHelper.
		/// </summary>
		[TMethod(TMethodKind.mkClassProcedure)]
		public static string ClassName(BoldUndoBlockListFactory Self) {
			return TObjectHelper.ClassName((ClassHandle)Self);
		}

		[TMethod(TMethodKind.mkClassProcedure)]
		public static bool ClassNameIs(BoldUndoBlockListFactory Self, [In] string Name) {
			return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
		}

		[TMethod(TMethodKind.mkClassProcedure)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(BoldUndoBlockListFactory Self) {
			return TObjectHelper.ClassParent((ClassHandle)Self);
		}

		[TMethod(TMethodKind.mkClassProcedure)]
		public static Type ClassInfo(BoldUndoBlockListFactory Self) {
			return TObjectHelper.ClassInfo((ClassHandle)Self);
		}

		[TMethod(TMethodKind.mkClassProcedure)]
		public static bool InheritsFrom(BoldUndoBlockListFactory Self, ClassHandle AClass) {
			return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
		}

		[TMethod(TMethodKind.mkClassProcedure)]
		public static System.Reflection.MemberInfo MethodAddress(BoldUndoBlockListFactory Self, [In] string AName) {
			return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
		}

		[TMethod(TMethodKind.mkClassProcedure)]
		public static string MethodName(BoldUndoBlockListFactory Self, System.Reflection.MemberInfo ACode) {
			return TObjectHelper.MethodName((ClassHandle)Self, ACode);
		}

		public object FieldAddress([In] string AName) {
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message) {
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
