namespace Eco.Shared.Utils
{
    using System;

    public static class DebugUtils
    {
        /// <summary>Whether a failed <see cref="Assert"/> throws (as in test runs) rather than only logging.</summary>
        public static bool AssertShouldThrow { get; set; }

        /// <summary>Checks a condition that should hold; a failure is logged, and thrown when <see cref="AssertShouldThrow"/> is on.</summary>
        public static void Assert(bool condition, string message)
        {
            if (condition) return;
            if (AssertShouldThrow) throw new InvalidOperationException(message);
            Log.WriteWarningLine(Localization.Localizer.DoStr(message));
        }
    }
}
