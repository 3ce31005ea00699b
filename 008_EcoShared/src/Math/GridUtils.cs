namespace Eco.Shared.Math
{
    using System;
    using System.Numerics;

    /// <summary>Walks the grid cells a straight line passes through.</summary>
    public static class GridUtils
    {
        /// <summary>
        /// Visits the ground-plane cells on the line between the centres of the cells of <paramref name="from"/> and
        /// <paramref name="to"/>, in order; where the line passes a corner both cells beside it are visited.
        /// Returns false as soon as <paramref name="visit"/> does, true when every cell was accepted.
        /// </summary>
        public static bool GridTraverse(Vector2 from, Vector2 to, Func<Vector2i, bool> visit)
        {
            var cell = new Vector2i((int)System.Math.Floor(from.x), (int)System.Math.Floor(from.y));
            var end = new Vector2i((int)System.Math.Floor(to.x), (int)System.Math.Floor(to.y));
            int dx = System.Math.Abs(end.x - cell.x), dy = System.Math.Abs(end.y - cell.y);
            int sx = System.Math.Sign(end.x - cell.x), sy = System.Math.Sign(end.y - cell.y);
            if (!visit(cell)) return false;
            // Steps are ordered by where the line crosses cell borders: x crossings at (2i+1)*dy, y crossings at (2j+1)*dx.
            int ix = 0, iy = 0;
            while (ix < dx || iy < dy)
            {
                long nextX = (2L * ix + 1) * dy, nextY = (2L * iy + 1) * dx;
                if (ix < dx && (iy >= dy || nextX < nextY)) { cell.x += sx; ix++; }
                else if (iy < dy && (ix >= dx || nextY < nextX)) { cell.y += sy; iy++; }
                else
                {
                    // Exactly through a corner: both side cells are touched before the diagonal one.
                    if (!visit(new Vector2i(cell.x + sx, cell.y)) || !visit(new Vector2i(cell.x, cell.y + sy))) return false;
                    cell.x += sx; cell.y += sy; ix++; iy++;
                }
                if (!visit(cell)) return false;
            }
            return true;
        }

        /// <summary>
        /// Visits the blocks a segment passes through, from the block of <paramref name="from"/> to the block of
        /// <paramref name="to"/>, until <paramref name="visit"/> returns false.
        /// </summary>
        public static void FastVoxelTraversal(Vector3 from, Vector3 to, Func<Vector3i, bool> visit)
        {
            var voxel = (Vector3i)from;
            var end = (Vector3i)to;
            var dir = to - from;
            int stepX = System.Math.Sign(dir.X), stepY = System.Math.Sign(dir.Y), stepZ = System.Math.Sign(dir.Z);
            float Boundary(float p, int step) => step > 0 ? (float)System.Math.Floor(p) + 1 : (float)System.Math.Floor(p);
            float TMax(float p, float d, int step) => step == 0 ? float.MaxValue : (Boundary(p, step) - p) / d;
            float TDelta(float d, int step) => step == 0 ? float.MaxValue : 1 / System.Math.Abs(d);
            float tMaxX = TMax(from.X, dir.X, stepX), tMaxY = TMax(from.Y, dir.Y, stepY), tMaxZ = TMax(from.Z, dir.Z, stepZ);
            float tDeltaX = TDelta(dir.X, stepX), tDeltaY = TDelta(dir.Y, stepY), tDeltaZ = TDelta(dir.Z, stepZ);
            var maxSteps = System.Math.Abs(end.x - voxel.x) + System.Math.Abs(end.y - voxel.y) + System.Math.Abs(end.z - voxel.z);
            for (var i = 0; i <= maxSteps; i++)
            {
                if (!visit(voxel) || voxel == end) return;
                if (tMaxX <= tMaxY && tMaxX <= tMaxZ) { voxel.x += stepX; tMaxX += tDeltaX; }
                else if (tMaxY <= tMaxZ) { voxel.y += stepY; tMaxY += tDeltaY; }
                else { voxel.z += stepZ; tMaxZ += tDeltaZ; }
            }
        }
    }
}
