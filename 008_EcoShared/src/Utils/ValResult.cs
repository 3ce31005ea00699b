namespace Eco.Shared.Utils
{
    using Eco.Shared.Localization;

    /// <summary>A result that carries a value when it succeeded.</summary>
    public class ValResult<T> : Result
    {
        public ValResult(T val) : base(true, LocString.Empty) { this.Val = val; }

        public ValResult(LocString failure) : base(false, failure) { }

        public T Val { get; }

        /// <summary>A failure with the message localized.</summary>
        public static ValResult<T> LocalizeStr(string failure) => new ValResult<T>(Localizer.DoStr(failure));
    }
}
