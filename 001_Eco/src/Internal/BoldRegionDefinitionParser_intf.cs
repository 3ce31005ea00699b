/*
 * Byte enums for the region definition parser. One says what kind of symbol a name denotes, the
 * other whether an error is syntactic or semantic. Zero means stClassName and petSyntax.
 */
using Borland.Delphi;
namespace Eco.Internal {
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldRegionDefinitionParser")]
    public enum TBoldRegionDefinitionSymbolType : byte {
        stClassName = 0, 
        stMemberName = 1, 
        stRegionName = 2
    }
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldRegionDefinitionParser")]
    public enum TBoldRegionParserErrorType : byte {
        petSyntax = 0, 
        petSemantics = 1
    }
}
