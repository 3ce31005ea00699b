/*
 * On first use, the static constructor forces the Units.System initializer and then calls
 * InitializeCompilerInsight. The private holder declares a CompilerSettings field.
 */
using Borland.Delphi;
namespace Eco.Internal.Units {
    public sealed class CompilerInsight {
        private sealed class CompilerSettingsHolder {
            internal CompilerSettings CompilerSettings;
        }
        static CompilerInsight() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CompilerInsight).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            InitializeCompilerInsight();
        }
        public static void InitializeCompilerInsight() {
        }
    }
}
