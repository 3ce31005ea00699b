namespace Eco.Core.Serialization.Migrations.Attributes
{
    using System;

    /// <summary>Applies a migration only to saves written before <see cref="SinceVersion"/>.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MigrationAttribute : Attribute
    {
        public double SinceVersion { get; set; }
    }
}
