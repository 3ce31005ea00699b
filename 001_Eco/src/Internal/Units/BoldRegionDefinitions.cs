/*
 * Type-initialization hook whose static constructor calls the empty InitializeRegionDefinitions. A
 * private nested class declares one field for each region definition, subregion reference and
 * element inclusion type, and for their list types.
 */
namespace Eco.Internal.Units
{
    using Borland.Delphi.Units;
    using Eco.Internal.Units;

	public sealed class BoldRegionDefinitions
	{
		static BoldRegionDefinitions()
		{
			BoldRegionDefinitions.InitializeRegionDefinitions();
		}

		public static void InitializeRegionDefinitions()
		{
		}

		private class RegionDefinitionRefs
		{
			private TBoldRegionDefinitions TBoldRegionDefinitions;
			private TBoldRegionCoreDefinition TBoldRegionCoreDefinition;
			private TBoldConcreteRegionDefinition TBoldConcreteRegionDefinition;
			private TBoldSubregionReference TBoldSubregionReference;
			private TBoldRegionElementInclusion TBoldRegionElementInclusion;
			private TBoldConcreteRegionDefinitionList TBoldConcreteRegionDefinitionList;
			private TBoldSubregionReferenceList TBoldSubregionReferenceList;
			private TBoldRegionElementInclusionList TBoldRegionElementInclusionList;
		}
	}
}
