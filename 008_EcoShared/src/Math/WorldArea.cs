namespace Eco.Shared.Math
{
    using System.Collections.Generic;

    /// <summary>A rectangle of world columns (x, z), from <see cref="Start"/> over <see cref="Size"/>.</summary>
    public struct WorldArea
    {
        public Vector2i Start;
        public Vector2i Size;

        public WorldArea(Vector2i start, Vector2i size) { this.Start = start; this.Size = size; }

        /// <summary>The number of columns in the area.</summary>
        public int Area => this.Size.x * this.Size.y;

        /// <summary>The columns of the area, row by row.</summary>
        public IEnumerable<Vector2i> Iter()
        {
            for (var y = 0; y < this.Size.y; y++)
                for (var x = 0; x < this.Size.x; x++)
                    yield return new Vector2i(this.Start.x + x, this.Start.y + y);
        }

        public bool Contains(Vector2i pos) => pos.x >= this.Start.x && pos.y >= this.Start.y && pos.x < this.Start.x + this.Size.x && pos.y < this.Start.y + this.Size.y;

        /// <summary>The area cut into the cells of a grid of <paramref name="cellSize"/> columns that starts at the world's origin; border cells are cut to the area.</summary>
        public IEnumerable<WorldArea> ChopToWorldAlignedCells(int cellSize)
        {
            var endX = this.Start.x + this.Size.x;
            var endY = this.Start.y + this.Size.y;
            for (var y = this.Start.y; y < endY; y = (y / cellSize + 1) * cellSize)
                for (var x = this.Start.x; x < endX; x = (x / cellSize + 1) * cellSize)
                {
                    var cellEnd = new Vector2i(System.Math.Min((x / cellSize + 1) * cellSize, endX), System.Math.Min((y / cellSize + 1) * cellSize, endY));
                    yield return new WorldArea(new Vector2i(x, y), new Vector2i(cellEnd.x - x, cellEnd.y - y));
                }
        }

        public override string ToString() => $"{this.Start} + {this.Size}";
    }
}
