namespace Eco
{
    using System;

    /// <summary>An error of the framework.</summary>
    [Serializable]
    public class EcoException : Exception
    {
        /// <summary>Sets the message.</summary>
        public EcoException(string message) : base(message)
        {
        }
    }

    /// <summary>An object could not be deleted.</summary>
    [Serializable]
    public class EcoObjectDeleteException : EcoException
    {
        /// <summary>Sets the message and the reason.</summary>
        public EcoObjectDeleteException(string message, object reason) : base(message)
        {
            Reason = reason;
        }

        /// <summary>Why the object could not be deleted.</summary>
        public object Reason { get; }
    }

    /// <summary>A trigger matched no transition.</summary>
    [Serializable]
    public class NoTransitionException : EcoException
    {
        /// <summary>Sets the message.</summary>
        public NoTransitionException(string message) : base(message)
        {
        }
    }

    /// <summary>A trigger matched more than one transition.</summary>
    [Serializable]
    public class AmbiguousTransitionException : EcoException
    {
        /// <summary>Sets the message.</summary>
        public AmbiguousTransitionException(string message) : base(message)
        {
        }
    }

    /// <summary>An update met changes made by another client.</summary>
    [Serializable]
    public class OptimisticLockException : EcoException
    {
        /// <summary>Sets the message.</summary>
        public OptimisticLockException(string message) : base(message)
        {
        }
    }
}
