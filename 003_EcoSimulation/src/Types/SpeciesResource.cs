/*
 * Describes one resource a species yields: its type, an amount range and a chance, which defaults
 * to 1 when not given.
 */
using System;
using Eco.Shared.Math;
using Range = Eco.Shared.Math.Range;

namespace Eco.Simulation.Types
{
    public class SpeciesResource
    {
        public Type ResourceType { get; set; }
        public Range ResourceRange { get; set; }
        public float ResourceChance { get; set; } = 1.0f;
        public SpeciesResource(Type resourceType, Range resourceRange, float resourceChance = 1.0f)
        {
            this.ResourceType = resourceType;
            this.ResourceRange = resourceRange;
            this.ResourceChance = resourceChance;
        }
    }
}
