namespace Eco.Shared.Math
{
    /// <summary>A grid of values of <typeparamref name="T"/>, indexed by x and y.</summary>
    public class Array2D<T>
    {
        readonly T[] values;

        /// <summary>The grid's width (x) and height (y).</summary>
        public Vector2i Size { get; }

        public Array2D(Vector2i size)
        {
            this.Size = size;
            this.values = new T[size.x * size.y];
        }

        public T this[int x, int y]
        {
            get => this.values[y * this.Size.x + x];
            set => this.values[y * this.Size.x + x] = value;
        }

        public T this[Vector2i pos]
        {
            get => this[pos.x, pos.y];
            set => this[pos.x, pos.y] = value;
        }

        /// <summary>A new grid of the same size holding <paramref name="transform"/> of each position and value.</summary>
        public Array2D<T> Transform(System.Func<Vector2i, T, T> transform)
        {
            var result = new Array2D<T>(this.Size);
            for (var y = 0; y < this.Size.y; y++)
                for (var x = 0; x < this.Size.x; x++)
                    result[x, y] = transform(new Vector2i(x, y), this[x, y]);
            return result;
        }

        /// <summary>The values, row by row.</summary>
        public T[] ToArray() => (T[])this.values.Clone();

        /// <summary>The value of a world position's column (x, z).</summary>
        public T this[WorldPosition3i pos]
        {
            get => this[pos.X, pos.Z];
            set => this[pos.X, pos.Z] = value;
        }
    }
}
