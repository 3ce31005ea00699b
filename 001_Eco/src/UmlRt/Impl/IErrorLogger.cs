namespace Eco.UmlRt.Impl
{
    /// <summary>Collects errors found while a model is built.</summary>
    public interface IErrorLogger
    {
        /// <summary>Records an error; a fatal one makes the model unusable.</summary>
        void InitializationError(bool fatal, string message);

        /// <summary>Records an error whose message is a format filled with the arguments.</summary>
        void InitializationError(bool fatal, string message, params object[] args);
    }
}
