/*
 * Defines five byte flags, each a distinct power of two from 1 to 16 so they can be combined with
 * OR, and a routine that resets a TBoldOclSymbolParameters to empty.
 */
using Eco.Ocl.Support;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Eco.Internal.Units
{
    public sealed class BoldOclClasses
    {
        /*--------------------*/
        /* Flags              */
        /*--------------------*/
        public const byte befNeedsListCoercion = 1;
        public const byte befIsConstant = 2;
        public const byte befResubscribe = 4;
        public const byte befHastemporaryDummyValue = 8;
        public const byte befOwnsValue = 16;

        /*--------------------*/
        /* Misc routines      */
        /*--------------------*/
        public static void BoldClearOclSymbolParameters(ref TBoldOclSymbolParameters p)
        {
            // Nulls eleven slots, indices 0 through 10 inclusive, so Values must hold at least
            // eleven entries.
            for (var i = 0; i <= 10; i++)
                p.Values[i] = null;
            p.Result = null;
            p.SubscriberBlock = null;
        }
    }
}
