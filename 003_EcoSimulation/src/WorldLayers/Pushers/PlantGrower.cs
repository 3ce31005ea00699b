/*
 * Grows the juvenile plants of one species, one world area at a time. Apply splits the area's
 * growth budget among living, unblocked plants that are not yet fully grown, and adds yield in
 * proportion to the growth each plant receives. A plant that crosses 50% growth raises
 * PlantBecomeMature with its position. DescribeSpecific counts juveniles per area, and
 * DescribeAggregated folds those counts and layer values into one summary.
 */
using System.Collections.Generic;
using System.Linq;
using Eco.Shared.Math;
using Eco.Shared.Time;
using Eco.Shared.Utils;
using Eco.Simulation.Agents;
using Eco.Simulation.Types;
using NetFabric.Hyperlinq;

namespace Eco.Simulation.WorldLayers.Pushers
{
	public class PlantGrower : WorldLayerPusher<System.Tuple<int, float, float>>
	{
		public static readonly Core.Utils.ThreadSafeAction<Vector3i> PlantBecomeMature = new();

		public static float GrowthRateModifier = 1.0f;

		private readonly PlantSpecies species;

		public PlantGrower(PlantSpecies species)
		{
			this.species = species;
		}

		public override string[] DependencyLayerNames => new[] {species.GrowthLayer, species.YieldLayer};

		public override void Apply(WorldArea area, float[] layerValues, WorldLayerNeighborInfo[] neighborValues,
			           int length)
		{
			// A zero growth value means there is nothing to hand out, so the plant scan is
			// skipped.
			if (layerValues[0] == 0.0f)
				return;

			var plants = new List<Plant>();
			EcoSim.PlantSim.EnumerableOfArea(area, species).ForEach(plants,
				(plant, context) =>
				{
					if (plant.GrowthPercent < 1.0f && !plant.GrowthBlocked && plant.Alive)
						context.Add(plant);
				});
			// Sorts by descending GrowthPercent, so nearly grown plants are capped first and their
			// unused share passes to later plants.
			plants.Sort((plant1, plant2) => -plant1.GrowthPercent.CompareTo(plant2.GrowthPercent));

			var availableGrowth = layerValues[0] * area.Area * GrowthRateModifier;
			for (var i = 0; i < plants.Count; i++)
			{
				var plant = plants[i];
				var maxGrowthAmount = 1.0f - plant.GrowthPercent;
				// With a budget of 1.0 and plants at 0.9, 0.5 and 0.1, they receive 0.1, then
				// min(0.5, 0.9/2) = 0.45, then 0.45.
				var grownLastTick =
					System.Math.Min(maxGrowthAmount, availableGrowth / (plants.Count - i)); //Evenly distribute total growth
				availableGrowth -= grownLastTick;
				var oldGrowthPercent = plant.GrowthPercent;
				plant.GrowthPercent += grownLastTick;
				plant.YieldPercent += layerValues[1] * grownLastTick;
				// Assumes this tick's growth rate continues until the plant is fully grown.
				plant.TimeTillMatureHours = TimeUtil.SecondsToHours((1.0f - plant.GrowthPercent) / grownLastTick *
				                                                    Singleton<WorldLayerManager>.Obj.WorldLayerTickTime);

				// Fires once, on the tick the plant first passes 0.5.
				if (plant.GrowthPercent > 0.5f && oldGrowthPercent <= 0.5f)
					PlantBecomeMature.Invoke(plant.Position.XYZi());
			}
		}

		public override string DescribeGeneral => $"Grows juvenile {species} to adulthood.";

		protected override System.Tuple<int, float, float> DescribeSpecific(WorldArea area, float[] layerValues,
			WorldLayerNeighborInfo[] neighborValues)
		{
			var juvenilePlants = EcoSim.PlantSim.EnumerableOfArea(area, species).AsValueEnumerable()
				.Count(plant => plant.GrowthPercent < 1.0f);
			return new System.Tuple<int, float, float>(juvenilePlants, layerValues[0], layerValues[1]);
		}

		protected override string DescribeAggregated(IEnumerable<System.Tuple<int, float, float>> intermediateDescriptions)
		{
			var juvenilePlants = intermediateDescriptions.Select(tuple => tuple.Item1).Sum();
			var averageGrowth = intermediateDescriptions.Select(tuple => tuple.Item2).Average();
			var averageYield = intermediateDescriptions.Select(tuple => tuple.Item3).Average();

			return
				$"{juvenilePlants} juvenile {species} will age by an average of {averageGrowth:P2}, improving their yield by an average of {averageYield:P2} ({averageYield / averageGrowth:P2} of optimal yield)";
		}
	}
}
