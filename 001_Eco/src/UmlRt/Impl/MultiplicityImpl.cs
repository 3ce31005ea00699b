/*
 * Holds a lower and upper bound, with int.MaxValue meaning no upper limit. The constructor is
 * private, so instances come only from the two shared constants or from GetMultiplicity, which
 * parses and checks text; ToString writes the bounds back as text.
 */
namespace Eco.UmlRt.Impl
{
    using System;
    using System.Globalization;

    /// <summary>A multiplicity such as "0..1", "1", "*" or "1..*".</summary>
    public sealed class MultiplicityImpl : IMultiplicity
    {
        /// <summary>Zero or one.</summary>
        public static readonly MultiplicityImpl Single = new MultiplicityImpl(0, 1);

        /// <summary>Zero or more.</summary>
        public static readonly MultiplicityImpl Multi = new MultiplicityImpl(0, int.MaxValue);

        private MultiplicityImpl(int lower, int upper)
        {
            Lower = lower;
            Upper = upper;
        }

        /// <summary>Lower bound.</summary>
        public int Lower { get; }

        /// <summary>Upper bound (int.MaxValue for many).</summary>
        public int Upper { get; }

        /// <summary>Whether at most one value is held.</summary>
        public bool IsSingle => Upper <= 1;

        /// <summary>Parses "n", "n..m" or "n..*" ("*" alone is "0..*").</summary>
        public static MultiplicityImpl GetMultiplicity(string text)
        {
            // Null or blank text returns the shared Single (0..1) instance.
            string value = (text ?? string.Empty).Trim();
            if (value.Length == 0)
            {
                return Single;
            }
            int dots = value.IndexOf("..", StringComparison.Ordinal);
            string lowerText = dots < 0 ? value : value.Substring(0, dots).Trim();
            // Without "..", both bounds come from the same text: "3" gives 3..3, and "*" gives
            // 0..int.MaxValue.
            string upperText = dots < 0 ? value : value.Substring(dots + 2).Trim();
            int lower = lowerText == "*" ? 0 : int.Parse(lowerText, CultureInfo.InvariantCulture);
            int upper = upperText == "*" || upperText == "n" ? int.MaxValue : int.Parse(upperText, CultureInfo.InvariantCulture);
            // "0" and "2..1" throw here; text that is not a number throws earlier, from int.Parse.
            if (lower < 0 || upper < lower || upper == 0)
            {
                throw new FormatException(text);
            }
            return new MultiplicityImpl(lower, upper);
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            string upper = Upper == int.MaxValue ? "*" : Upper.ToString(CultureInfo.InvariantCulture);
            // 1..1 prints "1", and 0..int.MaxValue prints "0..*".
            return Lower == Upper ? upper : Lower.ToString(CultureInfo.InvariantCulture) + ".." + upper;
        }
    }
}
