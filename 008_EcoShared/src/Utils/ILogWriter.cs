namespace Eco.Shared.Utils
{
    /// <summary>Where <see cref="Log"/> sends its lines.</summary>
    public interface ILogWriter
    {
        void Write(string message);
        void WriteWarning(string message);
        void WriteError(string message);
        void Debug(string message, params object[] args);
    }
}
