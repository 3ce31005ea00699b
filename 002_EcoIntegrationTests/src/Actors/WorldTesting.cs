/*
 * Yields top-surface positions whose top block is of a given type, working outward from a start
 * column at growing distances. The start column is checked first. Then, for each distance, eight
 * offsets (four along the axes, four diagonal) are wrapped to the world size and checked. Because
 * this is an iterator, a caller such as ActorsEnvironment can stop as soon as it has a usable
 * position. Each distance samples only those eight directions, so columns that lie off the axes
 * and diagonals are never visited.
 */
using System;
using System.Collections.Generic;
using Eco.Shared.Math;
using Eco.Shared.Voxel;
using Eco.World;

namespace Eco.IntegrationTests.Actors;

public static class WorldTesting
{
    public static IEnumerable<Vector3i> EnumerateClosestTopBlocksOfType(Vector3i position, string blockType, Predicate<Vector3i>? accept = null)
        => EnumerateClosestTopBlocksOfType(position, BlockManager.FromTypeName(blockType), accept);

    public static IEnumerable<Vector3i> EnumerateClosestTopBlocksOfType(Vector3i position, Type blockType, Predicate<Vector3i>? accept = null)
    {
        Vector2i checkPos = position.XZ;

        var checkBlock = Eco.World.World.GetTopBlock(checkPos);
        // The start column is yielded without going through the accept predicate.
        if (blockType.IsInstanceOfType(checkBlock))
        {
            yield return checkPos.X_Z(Eco.World.World.GetTopBlockY(checkPos));
        }

        Vector2i wrapSize = Eco.Shared.Voxel.World.WrappedVoxelSize.XZ;
        
        var offsets = new Vector2i[8];
        // The loop is bounded by the wrapped X size, so the search ends after wrapSize.X - 1
        // distances and the sequence is finite.
        for (var distance = 1; distance < wrapSize.X; distance++)
        {
            offsets[0] = new Vector2i(distance, 0);
            offsets[1] = new Vector2i(0, distance);
            offsets[2] = new Vector2i(-distance, 0);
            offsets[3] = new Vector2i(0, -distance);
            offsets[4] = new Vector2i(distance, distance);
            offsets[5] = new Vector2i(distance, -distance);
            offsets[6] = new Vector2i(-distance, distance);
            offsets[7] = new Vector2i(-distance, -distance);

            for (var offsetIndex = 0; offsetIndex < offsets.Length; offsetIndex++)
            {
                // The offset column is wrapped against wrapSize, so offsets that run past the
                // world edge stay within the world's columns.
                var offsetCheck = (checkPos + offsets[offsetIndex]).Wrap(wrapSize);
                
                checkBlock = Eco.World.World.GetTopBlock(offsetCheck);
                if (!blockType.IsInstanceOfType(checkBlock))
                    continue;
                
                var checkPosition = offsetCheck.X_Z(Eco.World.World.GetTopBlockY(offsetCheck));
                
                // A null predicate gives null, which is not false, so the position is yielded.
                // Only a predicate that returns false skips it.
                if (accept?.Invoke(checkPosition) != false)
                    yield return checkPosition;
            }
        }
    }
}
