namespace Eco.Shared.Math
{
    using System.Numerics;

    /// <summary>Turning circles on the ground plane (y is kept from the end point).</summary>
    public static class GeometryUtils
    {
        /// <summary>
        /// The centre of the circle of <paramref name="radius"/> that a creature moving along <paramref name="direction"/> turns on
        /// when it reaches <paramref name="end"/>, on the side where <paramref name="start"/> lies.
        /// </summary>
        public static Vector3 GetCirclePoint(Vector3 start, Vector3 end, Vector3 direction, float radius)
        {
            var side = new Vector3(-direction.Z, 0, direction.X).Normalize();
            var toStart = start - end;
            var sign = Vector3.Dot(toStart, side) < 0 ? -1 : 1;
            return end + side * (sign * radius);
        }

        /// <summary>
        /// Where the straight line from <paramref name="start"/> touches the circle round <paramref name="center"/>, so that following the
        /// circle from there arrives at the circle's end point moving along <paramref name="direction"/>; <paramref name="end"/> when
        /// <paramref name="start"/> lies within the circle.
        /// </summary>
        public static Vector3 GetTangentPoint(Vector3 start, Vector3 end, Vector3 direction, Vector3 center, float radius)
        {
            var toStart = (start - center).WithY(0);
            var distance = toStart.Length();
            if (distance <= radius) return end;
            // Turning sense of the circle: the sign of the turn from the radius at the end point to the direction there.
            var endRadius = (end - center).WithY(0);
            var sense = endRadius.X * direction.Z - endRadius.Z * direction.X < 0 ? -1 : 1;
            var angle = (float)System.Math.Acos(radius / distance) * -sense;
            var u = toStart / distance;
            var cos = (float)System.Math.Cos(angle);
            var sin = (float)System.Math.Sin(angle);
            var onCircle = new Vector3(u.X * cos - u.Z * sin, 0, u.X * sin + u.Z * cos) * radius;
            return new Vector3(center.X + onCircle.X, end.Y, center.Z + onCircle.Z);
        }
    }
}
