/*
 * Moves saved climate data onto the renamed type: the rename migration maps the old type name to
 * the new one, and the data-store migration reads the entry stored under the old "ClimateSim" key
 * and passes it on through the load callback under "Data".
 */
using System;
using Eco.Core.Serialization.DataStore;
using Eco.Core.Serialization.Migrations;
using Eco.Core.Serialization.Migrations.Attributes;

namespace Eco.Simulation.Migrations
{
    [Migration(SinceVersion = 11.010701)]
    public class ClimateStateClassRenameMigration : ClassRenameMigration
    {
        public ClimateStateClassRenameMigration() : base("Eco.Simulation.ClimateSim", "Eco.Simulation.ClimateState") {}
    }

    public class ClimateStateDataStoreMigration : IDataStoreMigration
    {
        public void Migrate(ExclusiveAccess dataStore, Type type, Action<Object, string> onLoad)
        {
            // The entry keeps its old key name but is read as ClimateState, so it only loads once
            // the type rename has been applied.
            dataStore.Load<ClimateState>("ClimateSim",
                                       state =>
                                        {
                                            onLoad(state, "Data");
                                        }, false);
        }
    }
}
