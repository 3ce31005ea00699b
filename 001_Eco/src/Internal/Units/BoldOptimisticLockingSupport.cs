/*
 * Type-initialization hook: the static constructor calls the empty InitializeOptimisticLocking,
 * and a private nested class only declares fields of two types.
 */
namespace Eco.Internal.Units
{
	using Eco.Cache;
	using Borland.Delphi.Units;
    using Eco.Internal.Units;

	public sealed class BoldOptimisticLockingSupport
	{
		static BoldOptimisticLockingSupport()
		{
			BoldOptimisticLockingSupport.InitializeOptimisticLocking();
		}

		public static void InitializeOptimisticLocking()
		{
		}

		private class OptimisticLockRefs
		{
			private TBoldOptimisticLockHandler TBoldOptimisticLockHandler;
			private DataBlockConverter DataBlockConverter;
		}
	}
}
