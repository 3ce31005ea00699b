/*
 * Builds the node-graph editor for noise modules. Each ModuleNode wraps one Module and adds an
 * input connector per Module-typed property. It copies linked upstream modules into SourceModules,
 * samples the module once every source is set, then refreshes the node behind its output link so
 * changes ripple down the chain. ResultNode is a sink reporting whatever module is linked to it,
 * GradientResultNode attaches modules to named threshold points, and GradientColors supplies the
 * palettes used for sampling. IEditable gives the editor an object to show and a callback after it
 * is edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Eco.WorldGenerator.UI;
using NodeGraphControl;
using SharpNoise.Modules;
using SharpNoise.Utilities.Imaging;
using static SharpNoise.Modules.Curve;
using static SharpNoise.Modules.Select;

namespace Eco.WorldGenerator.UI
{
    public class TerrainNodeEditor
    {
        public TerrainNodeEditor(WorldGeneratorPlugin generator)
        {
        }

        /// <summary>
        /// Keeps every type in the assembly that is assignable to baseType, leaving out baseType
        /// itself; abstract subclasses are included, and the filter runs lazily when the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<Type> FindDerivedTypes(Assembly assembly, Type baseType)
        {
            return assembly.GetTypes().Where(t => t != baseType && baseType.IsAssignableFrom(t));
        }
    }

    /// <summary>
    /// A sink node: it is built with no module and removes the output connector the base
    /// constructor adds, leaving a single "Result" input.
    /// </summary>
    internal class ResultNode : ModuleNode
    {
        private NodeGraphConnector input;
        private Action<Module> onConnectionChanged;

        public ResultNode(string name, Point position, NodeGraphView view, GradientColor map, Action<Module> onConnectionChanged)
            : base(null, position, view, true)
        {
            this.m_sName = name;
            this.input = new NodeGraphConnector("Result", this, ConnectorType.Input, 0, "Module");
            this.m_Connectors.Add(this.input);
            this.Height = 112;
            this.gradientMap = map;
            this.onConnectionChanged = onConnectionChanged;
            this.m_Connectors.Remove(this.outputNode);
        }

        public override void UpdateImage()
        {
            if (this.input == null || this.input.link == null)
            {
                this.Module = null;
            }
            else
            {
                // GetNodeForIndex lets nodes with several outputs, such as the Voronoi generator,
                // hand back the node for the connector actually linked. The callback fires only on
                // connect, not when the link is removed.
                this.Module = (this.input.link.Input.Parent.GetNodeForIndex(this.input.link.Input.Index) as ModuleNode).Module;
                this.onConnectionChanged(this.Module);
            }

            // The base method skips rewiring SourceModules for a ResultNode, so this call never
            // overwrites the linked module's own inputs.
            base.UpdateImage();
        }
    }

    internal class TerrainGradientPoint
    {
        public string Name { get; set; }
        public float Value { get; set; }

        public Module Module;

        public override string ToString()
        {
            // Used as the connector label, so a point named "Sand" with value 0.1 shows as "Sand
            // [<= 0.1]".
            return Name + " [<= " + Value.ToString() + "]";
        }
    }

    /// <summary>
    /// Maps each threshold point to the module linked on the input connector at the same position
    /// in the list.
    /// </summary>
    internal class GradientResultNode : NodeGraphNode, IEditable
    {
        public List<TerrainGradientPoint> Points { get; set; }

        public GradientResultNode(string name, Point position, NodeGraphView view)
            : base(position.X, position.Y, view, true)
        {
            Points = new List<TerrainGradientPoint>();
            m_sName = name;

            this.ConnectionsChanged += () =>
            {
                for (int i = 0; i < m_Connectors.Count; i++)
                {
                    NodeGraphConnector c = m_Connectors[i];
                    if (c.link != null)
                    {
                        // Indexes Points by connector position, which holds only while
                        // RebuildInputs has made exactly one connector per point, in list order.
                        this.Points[i].Module = (c.link.Input.Parent.GetNodeForIndex(c.link.Input.Index) as ModuleNode).Module;
                    }
                    else
                        this.Points[i].Module = null;
                }
            };
        }

        public object GetEditObject() => this;

        public void OnPropertyChanged()
        {
            this.RebuildInputs();
        }

        private void RebuildInputs()
        {
            this.Connectors.Clear();
            int index = 0;
            foreach (var p in this.Points)
            {
                this.m_Connectors.Add(new NodeGraphConnector(p.ToString(), this, ConnectorType.Input, index++, "Module"));
            }

            // Grows by 12 per point, so three points give 96 + 36 = 132.
            this.Height = 96 + this.Points.Count * 12;
        }
    }

    public static class GradientColors
    {
        /// <summary>
        /// Components in 0..1 are scaled to bytes with truncation, so 0.5 becomes 127.
        /// </summary>
        public static SharpNoise.Utilities.Imaging.Color ToSharpNoiseColor(this Eco.Shared.Utils.Color color)
        {
            return new SharpNoise.Utilities.Imaging.Color((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }

        /// <summary>
        /// Each read builds a new gradient. Values below 0 shade in two blues and 0 to 0.025 is a
        /// flat band. Higher values pass through green, yellow and brown to white at 1.
        /// </summary>
        public static GradientColor Terrain
        {
            get
            {
                GradientColor gradient = new GradientColor();

                gradient.AddGradientPoint(-1.0000, new SharpNoise.Utilities.Imaging.Color(0, 0, 64, 255));
                gradient.AddGradientPoint(-0.0100, new SharpNoise.Utilities.Imaging.Color(0, 0, 192, 255));
                gradient.AddGradientPoint(00.0000, new SharpNoise.Utilities.Imaging.Color(192, 192, 128, 255));
                gradient.AddGradientPoint(0.02500, new SharpNoise.Utilities.Imaging.Color(192, 192, 128, 255));
                gradient.AddGradientPoint(00.2000, new SharpNoise.Utilities.Imaging.Color(0, 192, 0, 255));
                gradient.AddGradientPoint(00.4000, new SharpNoise.Utilities.Imaging.Color(192, 192, 0, 255));
                gradient.AddGradientPoint(00.6000, new SharpNoise.Utilities.Imaging.Color(160, 96, 64, 255));
                gradient.AddGradientPoint(00.8000, new SharpNoise.Utilities.Imaging.Color(128, 255, 255, 255));
                gradient.AddGradientPoint(01.0000, new SharpNoise.Utilities.Imaging.Color(255, 255, 255, 255));

                return gradient;
            }
        }

        public static GradientColor Bluescale
        {
            get
            {
                GradientColor bluescale = new GradientColor();

                bluescale.AddGradientPoint(0, new SharpNoise.Utilities.Imaging.Color(255, 255, 255, 255));
                bluescale.AddGradientPoint(1, new SharpNoise.Utilities.Imaging.Color(20, 20, 255, 255));

                return bluescale;
            }
        }

        public static GradientColor Grayscale
        {
            get
            {
                GradientColor grayscale = new GradientColor();

                // Runs from transparent black at -1 to opaque white at 1, the same range
                // BitmapModule produces.
                grayscale.AddGradientPoint(-1, new SharpNoise.Utilities.Imaging.Color(0, 0, 0, 0));
                grayscale.AddGradientPoint(1, new SharpNoise.Utilities.Imaging.Color(255, 255, 255, 255));

                return grayscale;
            }
        }
    }

    public class ModuleNode : NodeGraphNode, IEditable
    {
        public Module Module { get; set; }
        protected NodeGraphConnector outputNode;
        /// <summary>
        /// Grayscale is the default palette; ResultNode swaps in the one it is given.
        /// </summary>
        protected GradientColor gradientMap = GradientColors.Grayscale;

        public ModuleNode(Module module, Point position, NodeGraphView view, bool p_CanBeSelected)
            : base(position.X, position.Y, view, p_CanBeSelected)
        {
            if (module != null)
                m_sName = module.GetType().Name;

            Module = module;

            this.outputNode = new NodeGraphConnector("Output", this, ConnectorType.Output, 0, "Module");
            m_Connectors.Add(outputNode);

            this.Height = 96;

            if (Module != null)
            {
                int i = 0;
                Type type = Module.GetType();
                var properties = type.GetProperties();

                // Picks properties whose type is Module or a type Module derives from. Their order
                // decides which SourceModules slot each connector fills.
                var modules = properties.Where(p => p.PropertyType.IsAssignableFrom(typeof(Module)));

                foreach (var info in modules)
                {
                    m_Connectors.Add(new NodeGraphConnector(info.Name, this, ConnectorType.Input, i++, "Module"));
                }
            }

            this.ConnectionsChanged += () =>
            {
                this.UpdateImage();
            };

            // Runs once at construction so sources are wired and downstream nodes refreshed as
            // soon as the node exists.
            this.UpdateImage();
        }

        public virtual void UpdateImage()
        {
            if (this.Module == null)
                return;

            if (Module != null && !(this is ResultNode))
            {
                int m = 0;
                // The m-th input connector feeds SourceModules[m]. Connectors beyond the array
                // length are ignored, and an unlinked connector clears its slot.
                foreach (var c in m_Connectors.Where(c => c.m_oConnectorType == ConnectorType.Input))
                {
                    if (c.link != null && c.link.Output.Parent.GetNodeForIndex(c.link.Output.Index) is ModuleNode)
                    {
                        if (m < Module.SourceModules.Length)
                            Module.SourceModules[m] = (c.link.Input.Parent.GetNodeForIndex(c.link.Input.Index) as ModuleNode).Module;
                    }
                    else
                    {
                        if (m < Module.SourceModules.Length)
                            Module.SourceModules[m] = null;
                    }
                    m++;
                }
            }

            // Any empty source slot stops the update here, so nothing is sampled or propagated
            // until every input is linked.
            foreach (var r in Module.SourceModules)
            {
                if (r == null)
                    return;
            }

            Bitmap bitmap = new Bitmap(128, 128);
            // Lock the bitmap's bits
            var bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Get the address of the first line
            IntPtr ptr = bmpData.Scan0;

            // Declare an array to hold the bytes of the bitmap
            int bytes = Math.Abs(bmpData.Stride) * bitmap.Height;
            // The buffer holds Stride bytes per row, which can exceed width × 3 because of row
            // padding; for 128 pixels it is 384.
            byte[] rgbValues = new byte[bytes];

            int height = bitmap.Height;
            int width = bitmap.Width;
            // Rows run in parallel, and each writes only the bytes of its own row.
            System.Threading.Tasks.Parallel.For(0, height, y =>
            {
                for (int x = 0; x < width; x++)
                {
                    // Sampling spans x and z from 0 up to but not including 1 at y = 0, the same
                    // unit square that BitmapModule and DebugModule read.
                    var value = Module.GetValue((double)x / width, 0, (double)y / height);
                    var color = gradientMap.GetColor(value);
                    var n = y * bmpData.Stride + x * 3;

                    // A 24bpp bitmap stores each pixel in blue, green, red order.
                    rgbValues[n] = color.Blue;
                    rgbValues[n + 1] = color.Green;
                    rgbValues[n + 2] = color.Red;
                }
            });

            // Copy the RGB values back to the bitmap
            System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, ptr, bytes);

            // Unlock the bits.
            bitmap.UnlockBits(bmpData);

            if (outputNode.link != null)
            {
                // Refreshes the node at the other end of the output link, which in turn refreshes
                // its own downstream node.
                if (outputNode.link.Output.Parent.GetNodeForIndex(outputNode.link.Output.Index) is ModuleNode m)
                {
                    m.UpdateImage();
                }
            }
        }

        public object GetEditObject() => Module;

        public void OnPropertyChanged()
        {
            this.UpdateImage();
        }
    }

    public class NodeGraphDataTypeModule : NodeGraphDataType
    {
        public NodeGraphDataTypeModule()
        {
            // Matches the "Module" data type given to every connector in this file.
            m_TypeName = "Module";
        }

        public override string ToString()
        {
            return m_TypeName;
        }
    }

    interface IEditable
    {
        object GetEditObject();
        void OnPropertyChanged();
    }
}
