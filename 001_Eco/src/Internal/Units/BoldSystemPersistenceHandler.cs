/*
 * Type-initialization hook: the static constructor calls the empty InitializePersistence, and a
 * private nested class only declares two fields.
 */
namespace Eco.Internal.Units
{
	using Eco.Cache;
	using Borland.Delphi.Units;

	public sealed class BoldSystemPersistenceHandler
	{
		static BoldSystemPersistenceHandler()
		{
			BoldSystemPersistenceHandler.InitializePersistence();
		}

		public static void InitializePersistence()
		{
		}

		private class PersistenceHandlerRefs
		{
			private Locator[] TLocatorArray;
			private TBoldSystemPersistenceHandler TBoldSystemPersistenceHandler;
		}
	}
}
