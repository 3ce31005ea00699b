namespace Eco.Gameplay.InfluenceObjects
{
    using Eco.Shared.Math;

    /// <summary>A circle on the world's plane: centre (x, z) and radius in blocks.</summary>
    public struct RadPoint
    {
        public RadPoint(Vector2 pos, float radius)
        {
            this.Pos = pos;
            this.Radius = radius;
        }

        public Vector2 Pos { get; }
        public float Radius { get; }
    }
}
