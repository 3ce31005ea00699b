/*
 * A node with four outputs: height, water level, rainfall and temperature. Each output is backed
 * by an inner ModuleNode wrapping a VoronoiModule, and all four are built from one shared config.
 * GetNodeForIndex lets linked nodes resolve which of the four they read. Editing the config
 * through IEditable resets it and refreshes the chain behind the height output.
 */
namespace Eco.WorldGenerator
{
    using Eco.Shared.Utils;
    using Eco.Shared.Math;
    using WorldGenerator.UI;
    using NodeGraphControl;
    using System.Drawing;

    public class VoronoiWorldGeneratorNode : NodeGraphNode, IEditable
    {
        protected ModuleNode heightMap;
        protected ModuleNode waterLevelMap;
        protected ModuleNode rainfallMap;
        protected ModuleNode temperatureMap;

        private VoronoiWorldGeneratorConfig config = new VoronoiWorldGeneratorConfig();

        protected NodeGraphConnector heightmapNode;
        protected NodeGraphConnector waterLevelMapNode;
        protected NodeGraphConnector rainfallMapNode;
        protected NodeGraphConnector temperatureMapNode;

        public VoronoiWorldGeneratorNode(Point position, NodeGraphView view, bool canSelect) : base(position.X, position.Y, view, canSelect)
        {
            m_sName = "Voronoi World Generator";

            // Reuses the existing config only when the current heightmap module is an
            // EcoTerraceNode whose source is a VoronoiModule with a non-null config; otherwise the
            // fresh config from the field initializer stays.
            var currentModule = WorldGeneratorPlugin.Settings.HeightmapModule;
            if (currentModule != null)
            {
                if (currentModule is EcoTerraceNode ecoTerraceNode)
                {
                    if (ecoTerraceNode.Source is VoronoiModule module)
                    {
                        if (module.Config != null)
                        {
                            this.config = module.Config;
                        }
                    }
                }
            }

            // All four modules get the same config instance and differ only in the index 0 to 3,
            // which matches the output connector index below.
            this.heightMap = new ModuleNode(new VoronoiModule(config, 0, true), default, view, false);
            this.waterLevelMap = new ModuleNode(new VoronoiModule(config, 1, true), default, view, false);
            this.rainfallMap = new ModuleNode(new VoronoiModule(config, 2, true), default, view, false);
            this.temperatureMap = new ModuleNode(new VoronoiModule(config, 3, true), default, view, false);

            this.heightmapNode = new NodeGraphConnector("Height", this, ConnectorType.Output, 0, "Module");
            this.waterLevelMapNode = new NodeGraphConnector("Water Level", this, ConnectorType.Output, 1, "Module");
            this.rainfallMapNode = new NodeGraphConnector("Rainfall", this, ConnectorType.Output, 2, "Module");
            this.temperatureMapNode = new NodeGraphConnector("Temperature", this, ConnectorType.Output, 3, "Module");

            this.m_Connectors.Add(this.heightmapNode);
            this.m_Connectors.Add(this.waterLevelMapNode);
            this.m_Connectors.Add(this.rainfallMapNode);
            this.m_Connectors.Add(this.temperatureMapNode);

            this.Width = 350;
            this.Height = 290;
            this.imageSize = 256;
            this.UpdateImage();
        }

        /// <summary>
        /// Other nodes pass a link's connector index here to reach the matching inner node. Any
        /// index outside 0 to 3 gives null.
        /// </summary>
        public override NodeGraphNode GetNodeForIndex(int i)
        {
            switch (i)
            {
                case 0:
                    return this.heightMap;
                case 1:
                    return this.waterLevelMap;
                case 2:
                    return this.rainfallMap;
                case 3:
                    return this.temperatureMap;
                default:
                    return null;
            }
        }

        public void UpdateImage()
        {
            var s = System.Diagnostics.Stopwatch.StartNew();
            var time = s.FractionalMilliseconds();
            
            this.m_sName = $"Voronoi World Generator [{time:n1}ms]";

            // Only the height output is followed. Nodes linked to the other three outputs aren't
            // refreshed here.
            if (this.heightmapNode.link != null)
            {
                if (this.heightmapNode.link.Output.Parent is ModuleNode m)
                {
                    m.UpdateImage();
                }
            }
        }

        public object GetEditObject()
        {
            return this.config;
        }

        public void OnPropertyChanged()
        {
            // Because the config is shared, one Reset applies to all four modules before the
            // refresh.
            this.config.Reset();
            this.UpdateImage();
        }
    }
}
