/*
 * Byte enums naming OCL collection kinds and iterator operations. A zero-filled field reads as
 * OclSet or OclNoIterator respectively.
 */
using Borland.Delphi;
using Eco;
using Eco.Cache;
using Eco.Framework;
using Eco.Internal.Units;
using Eco.ObjectRepresentation;
using Eco.Services;
using Eco.UmlRt;
using Eco.UmlRt.Impl;
namespace Eco.Internal {
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public enum TBOCollectionKind : byte {
        OclSet = 0, 
        OclBag = 1, 
        OclSequence = 2
    }
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public enum TBoldOCLIteratorSpecifier : byte {
        /// <summary>
        /// OclNoIterator sits at zero, so an unset specifier means no iterator rather than one of
        /// the ten real operations, Select through Unique.
        /// </summary>
        OclNoIterator = 0, 
        OclSelect = 1, 
        OclReject = 2, 
        OclCollect = 3, 
        OclIterate = 4, 
        OclExists = 5, 
        OclForAll = 6, 
        OclOrderBy = 7, 
        OclOrderDescending = 8, 
        OclOrderGeneric = 9, 
        OclUnique = 10
    }
}
