namespace Eco.Shared.Utils
{
    using Eco.Shared.Localization;

    /// <summary>Whether an operation succeeded, and the message that says why not.</summary>
    public class Result
    {
        public Result(bool success, LocString message)
        {
            this.Success = success;
            this.Message = message;
        }

        public bool Success { get; }
        public LocString Message { get; }

        /// <summary>A failure that says nothing.</summary>
        public static Result FailedNoMessage { get; } = new Result(false, LocString.Empty);

        public static implicit operator bool(Result result) => result.Success;
    }
}
