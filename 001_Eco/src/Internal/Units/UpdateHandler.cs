/*
 * Type-initialization hook: the static constructor calls InitializeUpdates, which has an empty
 * body, and a private nested class declares one update-result handler field.
 */
namespace Eco.Internal.Units
{
    using Eco.Cache;
    using Borland.Delphi;
    using Eco.Internal;
    using Borland.Delphi.Units;
    using Eco.Internal.Units;

    public sealed class UpdateHandler
    {
        static UpdateHandler()
        {
            UpdateHandler.InitializeUpdates();
        }

        public static void InitializeUpdates()
        {
        }

        private class UpdateResultRefs
        {
            private TBoldUpdateResultHandler TBoldUpdateResultHandler;
        }
    }
}
