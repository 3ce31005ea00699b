/*
 * Value type describing one tree branch: its name, health, growth start and end ranges, and leaf
 * points. The converter lets property editors expand it, and ToString shows the name and leaf
 * count.
 */
using System;
using System.ComponentModel;
using Eco.Shared.Math;
using Range = Eco.Shared.Math.Range;

namespace Eco.Simulation.Types
{

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public struct TreeBranchDef
    {

        public string Name { get; set; }

        public float Health { get; set; }

        public Range GrowthStartTime { get; set; }

        public Range GrowthEndTime { get; set; }

        public int LeafPoints { get; set; }
        public override string ToString()
        {
            return $"{Name} {LeafPoints} Leaves";
        }

    }


}
