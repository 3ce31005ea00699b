namespace Eco.UmlRt.Impl
{
    /// <summary>An OCL expression of the model.</summary>
    public class OclExpression : IExpression
    {
        /// <summary>The empty expression.</summary>
        public static readonly OclExpression Empty = new OclExpression(string.Empty);

        /// <summary>Sets the text.</summary>
        public OclExpression(string body)
        {
            Body = body ?? string.Empty;
        }

        /// <summary>The expression text.</summary>
        public string Body { get; }
    }
}
