/*
 * Supplies two ASCII character tests for region definition text and an empty hook run by the
 * static constructor. A private nested class declares fields of the symbol, error and parser
 * types.
 */
namespace Eco.Internal.Units
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Eco.Internal.Units;

	public sealed class BoldRegionDefinitionParser
	{
        static BoldRegionDefinitionParser()
		{
			BoldRegionDefinitionParser.InitializeParser();
		}

		internal static bool CharIsDigit(char ch)
		{
			int c;
			// Only '0' through '9' count: '5' sets c to 1 and returns true, while a non-ASCII
			// digit returns false.
			if (ch < '0' || ch > '9')
			{
				c = 0;
			}
			else
			{
				c = 1;
			}
			bool a = c != 0;
			return a;
		}

		internal static bool CharIsAlfaChar(char ch)
		{
			int c;
			// Only ASCII A–Z and a–z count: 'q' returns true, while '_', '7' and 'é' all return
			// false.
			if ((ch < 'A' || ch > 'Z') && (ch < 'a' || ch > 'z'))
			{
				c = 0;
			}
			else
			{
				c = 1;
			}
			bool a = c != 0;
			return a;
		}

		public static void InitializeParser()
		{
		}

		private class RegionParserRefs
		{
			private TBoldRegionDefinitionSymbolType TBoldRegionDefinitionSymbolType;
			private TBoldRegionParserErrorType TBoldRegionParserErrorType;
			private TBoldRegionParser TBoldRegionParser;
		}
	}
}
