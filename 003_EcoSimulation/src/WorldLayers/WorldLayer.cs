using Eco.Shared.Math;
using System.Collections.Generic;
using System.Linq;
using Eco.Simulation.WorldLayers.Layers;
using static Eco.Simulation.WorldLayers.Layers.WorldLayerSettings;

namespace Eco.Simulation.WorldLayers;

public interface IDependencyLayer
{
    /// <summary>
    /// The layer settings this layer depends on.
    /// </summary>
    IEnumerable<Layers.WorldLayerSettings> Dependencies();
}

/// <summary>
/// Combines pushing with the relationship contract; PostWorldGenPush runs only after world
/// generation.
/// </summary>
public interface IPostWorldGenWorldLayerPusher : IWorldLayerPusher, IWorldLayerRelationship
{
    /// <summary>
    /// This is called post world gen, while pushing is allowed to write to the node value directly.
    /// Use it for things like filling in lakes that depend on hydrology.
    /// </summary>
    public void PostWorldGenPush(WorldArea area, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues, int length);
}

/// <summary>
/// This is called just before world gen, while pushing is allowed to write to the node value directly.
/// Use it for things like setting the sea level, where the map should start out with a higher sea level.
/// </summary>
public interface IStartupWorldLayerPuller : IWorldLayerPuller, IWorldLayerRelationship
{
    /// <summary>
    /// Called before world generation to give the initial value at one layer position within the
    /// area.
    /// </summary>
    public float GetStartupValue(Vector2i layerPos, WorldArea area);
}

/// <summary>
/// A grid of values laid over the world's columns, one cell per <see cref="Layers.WorldLayerSettings.VoxelsPerEntry"/>
/// by VoxelsPerEntry blocks; x and y wrap like the world.
/// </summary>
public class WorldLayer : Layers.IWorldLayerView, Layers.IWorldLayerLastTickView
{
    Array2D<float> lastTick;

    public Layers.WorldLayerSettings Settings { get; private set; }

    /// <summary>The settings class this layer is made from.</summary>
    public virtual System.Type SettingsType => typeof(Layers.WorldLayerSettings);

    public string Name => this.Settings.Name;
    public string DisplayName => this.Settings.MinimapName ?? this.Settings.Name;

    /// <summary>The cell values, x from the world's x and y from its z.</summary>
    public Array2D<float> Map { get; set; }

    public Vector2i Size => this.Map.Size;
    public int Width => this.Size.x;
    public int Height => this.Size.y;

    /// <summary>The number of world columns a cell covers.</summary>
    public int CellArea => this.Settings.VoxelsPerEntry * this.Settings.VoxelsPerEntry;

    /// <summary>Whether pullers and pushers read and write this layer.</summary>
    public bool PushPullActive { get; set; } = true;

    /// <summary>Whether the layer changed since it was last saved.</summary>
    public bool Modified { get; private set; }

    /// <summary>Whether the layer ticks after the others, so it reads their values of the same tick.</summary>
    public virtual bool PostTick => false;

    /// <summary>The sum over the layer of each cell's value times its area, rounded.</summary>
    public float RoundedTotal => (float)System.Math.Round(this.Map.ToArray().Sum() * this.CellArea);

    public float this[Vector2i layerPos]
    {
        get => this.Map[this.Wrap(layerPos)];
        set => this.Map[this.Wrap(layerPos)] = value;
    }

    /// <summary>Makes the layer from its settings, sized for the world.</summary>
    public void Initialize(Layers.WorldLayerSettings settings, Vector3i worldSize)
    {
        this.Settings = settings;
        var perEntry = System.Math.Max(1, settings.VoxelsPerEntry);
        this.Map = new Array2D<float>(new Vector2i((worldSize.x + perEntry - 1) / perEntry, (worldSize.z + perEntry - 1) / perEntry));
        this.lastTick = this.Map;
    }

    /// <summary>Gives a newly made layer its first values, once every layer exists.</summary>
    public void Init() => this.InitSelf();

    /// <summary>Called once after a new layer is made, after <see cref="PostLoadSelf"/>.</summary>
    protected virtual void InitSelf() { }

    /// <summary>The layer's own change of a tick.</summary>
    protected virtual void TickSelf() { }

    /// <summary>Called once every layer exists, after making or loading.</summary>
    protected virtual void PostLoadSelf() { }

    /// <summary>Keeps the values before the tick for <see cref="AverageOverBoundaryAlignedWorldAreaLastTick"/>, then runs the layer's own tick.</summary>
    public void Tick()
    {
        this.lastTick = this.Map.Transform((pos, val) => val);
        this.TickSelf();
        this.Modify();
    }

    public void PostLoad() => this.PostLoadSelf();

    /// <summary>Sets every cell to 0.</summary>
    public void Clear()
    {
        this.Map = new Array2D<float>(this.Size);
        this.Modify();
    }

    /// <summary>Marks the layer changed, so it is saved.</summary>
    public void Modify() => this.Modified = true;

    public void Saved() => this.Modified = false;

    /// <summary>The cell holding a world column.</summary>
    public Vector2i WorldPosToLayerPos(Vector2i worldPos)
    {
        var size = Eco.Shared.Voxel.World.VoxelSize;
        var wrapped = size.x > 0 ? Eco.Shared.Voxel.World.GetWrappedWorldPosition(worldPos.X_Z(0)).XZ : worldPos;
        return wrapped / this.Settings.VoxelsPerEntry;
    }

    /// <summary>The world column at a fraction (0 to 1 on each axis) of the world's width and depth.</summary>
    public Vector2 PercentToWorldPos(Vector2 percent) => new Vector2(percent.x * Eco.Shared.Voxel.World.VoxelSize.x, percent.y * Eco.Shared.Voxel.World.VoxelSize.z);

    /// <summary>The layer position at a fraction (0 to 1 on each axis) of the layer's width and height.</summary>
    public Vector2 PercentToRawPos(Vector2 percent) => new Vector2(percent.x * this.Width, percent.y * this.Height);

    /// <summary>The value of the cell holding a world column.</summary>
    public float EntryWorldPos(Vector2i worldPos) => this[this.WorldPosToLayerPos(worldPos)];

    /// <summary>The value of a cell.</summary>
    public float RawEntry(Vector2i layerPos) => this[layerPos];

    /// <summary>Sets each cell closer than <paramref name="radius"/> cells to <paramref name="center"/> to <paramref name="apply"/> of its position and value.</summary>
    public void ApplyRadius(Vector2i center, float radius, System.Func<Vector2i, float, float> apply)
    {
        var reach = (int)System.Math.Ceiling(radius);
        for (var dy = -reach; dy <= reach; dy++)
            for (var dx = -reach; dx <= reach; dx++)
            {
                if (dx * dx + dy * dy >= radius * radius) continue;
                var pos = this.Wrap(new Vector2i(center.x + dx, center.y + dy));
                this.Map[pos] = apply(pos, this.Map[pos]);
            }
    }

    /// <summary>The average value over the world columns of an area.</summary>
    public float AverageOverBoundaryAlignedWorldArea(WorldArea area) => Average(this.Map, area);

    /// <summary>The average value over the world columns of an area, as it was before the last tick.</summary>
    public float AverageOverBoundaryAlignedWorldAreaLastTick(WorldArea area) => Average(this.lastTick, area);

    float Average(Array2D<float> map, WorldArea area)
    {
        if (area.Area == 0) return 0;
        var sum = 0f;
        foreach (var cell in area.ChopToWorldAlignedCells(this.Settings.VoxelsPerEntry))
            sum += map[this.Wrap(this.WorldPosToLayerPos(cell.Start))] * cell.Area;
        return sum / area.Area;
    }

    /// <summary>The world columns a cell covers, cut at the world's edge.</summary>
    public WorldArea CellWorldArea(Vector2i layerPos)
    {
        var perEntry = this.Settings.VoxelsPerEntry;
        var world = Eco.Shared.Voxel.World.VoxelSize;
        var start = new Vector2i(layerPos.x * perEntry, layerPos.y * perEntry);
        return new WorldArea(start, new Vector2i(System.Math.Min(perEntry, world.x - start.x), System.Math.Min(perEntry, world.z - start.y)));
    }

    /// <summary>A value formatted with the layer's unit.</summary>
    public string ValStringHtml(float value) => this.Settings.ValStringHtml(value);

    /// <summary>The layer's name and the value of a cell.</summary>
    public virtual string ToString(Vector2i layerPos) => $"{this.Name} {this[layerPos]:0.###}\n";

    public override string ToString() => this.Name;

    Vector2i Wrap(Vector2i pos) => new Vector2i(((pos.x % this.Width) + this.Width) % this.Width, ((pos.y % this.Height) + this.Height) % this.Height);
}
