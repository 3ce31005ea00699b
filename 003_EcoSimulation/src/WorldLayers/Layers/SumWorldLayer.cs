/*
 * Keeps a layer whose value at each position is the sum of the values of other named layers. The
 * settings hold the layer names, and Dependencies resolves them against the manager's settings by
 * name. PostLoadSelf turns the names into layer objects in LayersToSum, which must be filled
 * before any tick, because TickSelf reads it. InitSelf then runs a tick so the map is filled
 * straight away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Serialization;
using Eco.Shared.Utils;
using Eco.Simulation.WorldLayers.Layers;

namespace Eco.Simulation.WorldLayers.Layers
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SumLayerSettings : WorldLayerSettings, IDependencyLayer
    {
        [LocCategory("Sum")]
        [LocDescription("The layers in the sum.")]
        [LocDisplayName("Layers")]
        public string[] Layers { get; set; }

        public override Type LayerType => typeof(SumWorldLayer);

        public override string ToString() => "Sum " + Name;

        /// <summary>
        /// First throws if a listed name matches no layer settings, so every name must refer to an
        /// existing layer.
        /// </summary>
        public IEnumerable<WorldLayerSettings> Dependencies() => Layers.Select(layerName => Singleton<WorldLayerManager>.Obj.Settings.First(layer => layer.Name == layerName));
    }


    /// <summary>
    /// Layers added together. Used for combined sources.
    /// </summary>
    [Serialized]
    public class SumWorldLayer : WorldLayer
    {
        public WorldLayer[] LayersToSum;

        public SumLayerSettings SumSettings => Settings as SumLayerSettings;

        public override Type SettingsType => typeof(SumLayerSettings);

        public override bool PostTick => true;

        public override string ToString(Vector2i layerPos)
        {
            return Settings.Name + " " + this.RoundedTotal + " Total\n";
        }

        protected override void InitSelf()
        {
            this.Tick();
        }

        protected override void TickSelf()
        {
            // sum the values of the other layers at each position
            this.Map = this.Map.Transform((pos, val) =>
                this.LayersToSum.Sum(x => x?[pos] ?? 0f));
        }

        protected override void PostLoadSelf()
        {
            // when loading fetch all our layers
            this.LayersToSum = SumSettings.Layers.Select(x => Singleton<WorldLayerManager>.Obj.GetLayer(x)).ToArray();
        }

    }
}
