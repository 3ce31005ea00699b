namespace Eco.UmlRt.Impl
{
    /// <summary>An action-language expression of the model.</summary>
    public class OclActivity : IActivity
    {
        /// <summary>The empty action.</summary>
        public static readonly OclActivity Empty = new OclActivity(string.Empty);

        /// <summary>Sets the text.</summary>
        public OclActivity(string body)
        {
            Body = body ?? string.Empty;
        }

        /// <summary>The action text.</summary>
        public string Body { get; }
    }
}
