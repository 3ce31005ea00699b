namespace Eco.Ocl.Support
{
    using Eco.Subscription;

    /// <summary>The arguments and the result slot of an operation call.</summary>
    public interface IOclOperationParameters
    {
        /// <summary>The argument slots; the first is the receiver.</summary>
        IOclValue[] Values { get; }

        /// <summary>The result slot.</summary>
        IOclValue Result { get; }

        /// <summary>The subscribers told when the result changes.</summary>
        SubscriberPair SubscriberBlock { get; }

        /// <summary>The character offset of the call in the expression.</summary>
        int pos { get; }
    }
}
