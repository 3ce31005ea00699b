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

        /// <summary>The value of a world position's column (x, z).</summary>
        public T this[WorldPosition3i pos]
        {
            get => this[pos.X, pos.Z];
            set => this[pos.X, pos.Z] = value;
        }
    }
}
