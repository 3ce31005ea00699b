/*
 * Tracks which world columns test actors have claimed, and gives tools to actor players. A claim
 * is keyed only by a position's X and Z, so two positions that differ only in height count as the
 * same block. The block-type search walks outward through WorldTesting's candidates and claims the
 * first column that is not yet taken. Tool handling either reuses a toolbar stack of the exact
 * type or puts a new tool in the first empty slot, and then selects that slot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eco.Gameplay.Items;
using Eco.Gameplay.Players;
using Eco.Shared.IoC;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.World;

namespace Eco.IntegrationTests.Actors;

public class ActorsEnvironment
{
    /// <summary>
    /// Holds the claimed columns as (X, Z) pairs. Nothing in this class removes an entry, so a
    /// column stays claimed for the life of the instance.
    /// </summary>
    private readonly HashSet<Vector2i> occupiedBlocks = new HashSet<Vector2i>();

    /// <summary>
    /// HashSet.Add returns false when the column is already in the set. Running it under the lock
    /// makes the check and the insert one step.
    /// </summary>
    public bool TryOccupyBlock(Vector3i position)
    {
        lock (occupiedBlocks)
            return occupiedBlocks.Add(position.XZ);
    }

    public bool TryOccupyClosestBlockOfType(Vector3i position, string blockType, out Vector3i blockPosition)
    {
        return TryOccupyClosestBlockOfType(position, BlockManager.FromTypeName(blockType), out blockPosition);
    }
    
    public bool TryOccupyClosestBlockOfType(Vector3i position, Type blockType, out Vector3i blockPosition)
    {
        // ReSharper disable once LoopCanBeConvertedToQuery
        foreach (var blockPos in WorldTesting.EnumerateClosestTopBlocksOfType(position, blockType))
        {
            // A candidate already claimed by another actor is skipped, and the search moves on to
            // farther columns.
            if (!TryOccupyBlock(blockPos)) continue;
            
            blockPosition = blockPos;
            return true;
        }
        blockPosition = default;
        return false;
    }
    
    public bool TrySelectOrGiveTool(Player player, Type toolType, [MaybeNullWhen(false)]out ToolItem tool)
    {
        var toolbar = player.User.Inventory.ToolbarBackpack.Toolbar;
        var toolbarStacks = toolbar.Stacks.ToArray();
        
        // The match uses exact GetType equality, so a subclass of toolType does not count as an
        // existing tool.
        var existingIndex = toolbarStacks.FirstIndex(s => s.Item?.GetType() == toolType);
        if (existingIndex < 0)
        {
            var emptyIndex = toolbarStacks.FirstIndex(s => s.Empty());

            if (emptyIndex == -1)
            {
                tool = null;
                return false;
            }
            
            // The cast throws if toolType does not create a ToolItem.
            tool = (ToolItem)Item.Create(toolType);
            ItemStack stack = new(tool, 1);
            toolbarStacks[emptyIndex] = stack;
            
            // toolbarStacks came from ToArray, which is a separate array. Changing it does not
            // touch the toolbar until ReplaceStacks writes it back.
            toolbar.ReplaceStacks(toolbarStacks);
            toolbar.RefreshSelectableStacks();
            existingIndex = emptyIndex;
        }
        else
        {
            tool = (ToolItem)toolbarStacks[existingIndex].Item;
            // A tool that is already present has its durability set to 1 before it is selected.
            tool.Durability = 1;
        }

        toolbar.SelectIndex(player, existingIndex);
        return true;
    }
}
