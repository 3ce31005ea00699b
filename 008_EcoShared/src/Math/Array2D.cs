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
    }
}
