/*
 * Extension helpers that test whether a deed or a world position lies in a given district by
 * asking the district's containing map which district is at that position.
 */
using MoreLinq.Extensions;

using Eco.Gameplay.Civics.Districts;
using Eco.Gameplay.Property;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.World.Blocks;




namespace Eco.Gameplay.LegislationSystem
{
    public static class DistrictExtension
    {
        /// <summary>
        /// A null deed, or a deed without a location, never belongs to any district.
        /// </summary>
        public static bool BelongsToDistrict(this Deed deed, District district) => deed != null && deed.Location.HasValue && deed.Location.Value.BelongsToDistrict(district);
        public static bool BelongsToDistrict(this Vector3i position, District district) => district.ContainingMap?.GetDistrictAt(position) == district;
    }
}
