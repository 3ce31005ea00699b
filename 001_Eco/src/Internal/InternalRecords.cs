/*
 * Small value-type records that bundle references used together, such as region expansion lookups,
 * undo and redo value spaces, persistence context and OCL loop state. Copying a record copies only
 * its references, not the caches, lists or lookups they point to.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Eco.Internal.Units;
namespace Eco.Internal {
    /// <summary>
    /// Auto layout lets the runtime reorder fields, so none of these records can be marshaled to
    /// native code or read by field offset.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct RegionExpansionState {
        public Eco.UmlRt.IAssociationEnd Navigation;
        public TBoldRegionLookup Regions;
        public TBoldRegionCoreDefinition CoreDef;
        public TBoldRegionLookup AlreadyExpandedRegions;
        public TBoldRegionLookup AlreadyKnownRegions;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct CacheSnapshot {
        public Eco.Cache.ICache cache;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct CacheScope {
        public Eco.Cache.ICache cache;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct UndoRedoValueState {
        public Eco.Cache.Locator[] ObjectIds;
        public TBoldFreeStandingValueSpace RedoValueSpace;
        public TBoldFreeStandingValueSpace UnDoValueSpace;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct TypeSystemHolder {
        public Eco.UmlRt.Impl.EcoTypeSystem TypeSystem;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct AttributeTypeInfo {
        public CustomAttributeCracker Attributes;
        public Eco.UmlRt.Impl.EcoTypeSystem SystemTypeInfo;
        public System.Type RequestedType;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct PersistenceContext {
        public Eco.Cache.ICache Cache;
        public TBoldRegionLookup AdditionalRegions;
        public Eco.Framework.IPersistenceHandler PersistenceHandler;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct RegionValidationRequest {
        public TBoldRegion Region;
        public Eco.ObjectRepresentation.IObjectList Enclosure;
        public bool ValidateOnly;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct ObjectRepresentationCache {
        public Eco.Cache.ICache cache;
        public Eco.Framework.IObjectRepresentationProvider objRepProv;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct ElementListHolder {
        public Eco.ObjectRepresentation.IElementCollection List;
    }
    /// <summary>
    /// Same shape as ElementListHolder but a separate type, so overloads and fields can tell the
    /// two apart.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct ElementListBuffer {
        public Eco.ObjectRepresentation.IElementCollection List;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct LoopIterationState {
        public TBoldOclMember Member;
        public Eco.ObjectRepresentation.IObjectList OldObjectList;
        public Eco.ObjectRepresentation.IObject LoopObject;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct OclOperationNode {
        public TBoldOclOperation Operation;
    }
}
