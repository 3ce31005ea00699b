/*
 * Builds and caches a fixed, human-readable list of compiler flag settings, together with a
 * release-readiness verdict and a list of flags that should not appear in release builds. The
 * three public queries each call DetectFlags first, which fills all shared static state exactly
 * once. Before that first query, the release flag holds the value set by the static constructor.
 */
namespace Eco.Internal
{
  using Borland.Delphi;


  [TUnitNameAttribute("Eco.Internal.CompilerInsight")]
  public class CompilerSettings
  {
    /// <summary>
    /// Set to true by the static constructor and overwritten with false on the first DetectFlags
    /// call, so IsOKforRelease always returns false.
    /// </summary>
    private static bool ReleaseVersion;
    static CompilerSettings()
    {
      ReleaseVersion = true;
    }
    /// <summary>
    /// Set before the text is built, so later calls skip the whole block and return the cached
    /// values.
    /// </summary>
    private static bool Detected;
    private static string fOptions;

    /// <summary>
    /// Starts as null; C# string concatenation treats null as empty, so after detection this holds
    /// exactly "D+ ".
    /// </summary>
    private static string BadreleaseFlags;

    private const string LineBreak = "\n\r";

    /// <summary>
    /// Fills slot {0} with "+" or "-" and slot {1} with "ON" or "OFF"; for example, "A{0} Alignment
    /// {1}" with false gives "A- Alignment OFF".
    /// </summary>
    private static string FormatFlag(string format, bool state)
    {
      return string.Format(format, PlusMinus(state), OnOff(state));
    }

    private static void DetectFlags()
    {
      if (!Detected)
      {
        Detected = true;
        fOptions = FormatFlag("A{0} Alignment {1}", false);
        fOptions = fOptions + LineBreak + FormatFlag("B{0} Complete boolean evaluation {1}", false);
        fOptions = fOptions + LineBreak + FormatFlag("C{0} Assertions {1}", false);
        // These two assignments are paired with the D+ entry built next, so the release verdict
        // and the bad-flag list match the listing.
        ReleaseVersion = false;
        BadreleaseFlags = BadreleaseFlags + "D+ ";
        // Each later entry is appended after the LineBreak separator, so the first entry has no
        // leading separator.
        fOptions = fOptions + LineBreak + FormatFlag("D{0} DebugInfo {1}", true);
        fOptions = fOptions + LineBreak + FormatFlag("G{0} ImportedData {1}", true);
        fOptions = fOptions + LineBreak + FormatFlag("H{0} LongStrings {1}", true);
        fOptions = fOptions + LineBreak + FormatFlag("J{0} WriteableConsts {1}", false);
        fOptions = fOptions + LineBreak + FormatFlag("L{0} LocalSymbols {1}", true);
        fOptions = fOptions + LineBreak + FormatFlag("M{0} RTTI {1}", false);
        fOptions = fOptions + LineBreak + FormatFlag("O{0} Optimization {1}", true);
        fOptions = fOptions + LineBreak + FormatFlag("P{0} OpenStrings {1}", true);
        fOptions = fOptions + LineBreak + FormatFlag("Q{0} OverflowChecks {1}", false);
        fOptions = fOptions + LineBreak + FormatFlag("R{0} RangeChecking {1}", false);
        fOptions = fOptions + LineBreak + FormatFlag("T{0} TypedAddress {1}", false);
        fOptions = fOptions + LineBreak + FormatFlag("U{0} SafeDivide {1}", false);
        fOptions = fOptions + LineBreak + FormatFlag("V{0} VarStringsCheck {1}", true);
        fOptions = fOptions + LineBreak + FormatFlag("W{0} StackFrames {1}", false);
        fOptions = fOptions + LineBreak + FormatFlag("X{0} ExtendedSyntax {1}", true);
        fOptions = fOptions + LineBreak + FormatFlag("Y{0} ReferenceInfo {1}", false);
      }
    }

    private static string PlusMinus(bool state)
    {
      string Result;
      if (state)
      {
        Result = "+";
      }
      else
      {
        Result = "-";
      }
      return Result;
    }

    private static string OnOff(bool state)
    {
      string Result;
      if (state)
      {
        Result = "ON";
      }
      else
      {
        Result = "OFF";
      }
      return Result;
    }

    /// <summary>
    /// Calls DetectFlags first; without that call, fOptions would still be null.
    /// </summary>
    public static string Options() {
      string Result = default;
      DetectFlags();
      Result = fOptions;
      return Result;
    } /* Options */

    public static bool IsOKforRelease() {
      bool Result = default;
      DetectFlags();
      Result = ReleaseVersion;
      return Result;
    }

    public static string UsedCompilerFlagsThatShouldNotBeInRelaseBuilds() {
      string Result = default;
      DetectFlags();
      Result = BadreleaseFlags;
      return Result;
    }

  } /* class CompilerSettings */

} /* namespace Eco.Internal */
