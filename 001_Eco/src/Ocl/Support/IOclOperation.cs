namespace Eco.Ocl.Support
{
    /// <summary>An operation installed in the OCL evaluator.</summary>
    public interface IOclOperation
    {
        /// <summary>The name used in expressions.</summary>
        string Name { get; }

        /// <summary>Types of the formal parameters (the first is the receiver).</summary>
        IOclType[] FormalParameters { get; }

        /// <summary>How many trailing parameters repeat (0 when none).</summary>
        int RepeatParameters { get; }

        /// <summary>Whether the result is read-only, given which arguments are.</summary>
        bool ResultIsReadOnly(bool[] args);
    }
}
