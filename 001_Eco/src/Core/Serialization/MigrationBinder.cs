namespace Eco.Core.Serialization
{
    using System;
    using System.Linq;
    using Eco.Core.Serialization.Migrations;
    using Newtonsoft.Json.Serialization;

    /// <summary>Finds the class of a saved type name, following the renames that apply to the loaded save.</summary>
    public class MigrationBinder : DefaultSerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            var rename = EcoSerializer.Migrations<ClassRenameMigration>().FirstOrDefault(m => m.OldName == typeName);
            return base.BindToType(assemblyName, rename?.NewName ?? typeName);
        }
    }
}
