namespace Eco.Core.Serialization.Migrations
{
    /// <summary>A class that the save knows under its former full name: records naming <see cref="OldName"/> load as <see cref="NewName"/>.</summary>
    public abstract class ClassRenameMigration
    {
        public string OldName { get; }
        public string NewName { get; }

        protected ClassRenameMigration(string oldName, string newName)
        {
            this.OldName = oldName;
            this.NewName = newName;
        }
    }
}
