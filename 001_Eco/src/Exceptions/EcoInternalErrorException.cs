namespace Eco.Exceptions
{
    using System;

    /// <summary>An inconsistency inside the framework.</summary>
    [Serializable]
    public class EcoInternalErrorException : Exception
    {
        /// <summary>Sets the message.</summary>
        public EcoInternalErrorException(string message) : base(message)
        {
        }
    }
}
