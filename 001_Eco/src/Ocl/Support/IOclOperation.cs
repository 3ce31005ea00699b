namespace Eco.Ocl.Support
{
    /// <summary>An operation installed in the OCL evaluator.</summary>
    public interface IOclOperation
    {
        /// <summary>The name used in expressions.</summary>
        string Name { get; }

        /// <summary>Types of the formal parameters (the first is the receiver).</summary>
        IOclType[] FormalParameters { get; }

        /// <summary>Whether the last parameter repeats.</summary>
        bool RepeatParameters { get; }
    }
}
