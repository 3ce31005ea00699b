// Namespaces that files of this part import without using a type from them.
namespace Eco.Shared.Core { }
namespace Eco.Shared.Math.Wrapping { }
namespace Eco.World.Utils { }
namespace Eco.Stats { }
namespace Eco.Simulation.WorldLayers.Walls { }
namespace Eco.Core.Services { }
namespace Eco.Core.Data.QuickLog { }
