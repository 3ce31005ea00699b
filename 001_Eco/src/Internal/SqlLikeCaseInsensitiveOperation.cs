using Eco.Ocl.Support;

namespace Eco.Internal
{
	/// <summary>
	/// Each operation's help text is taken from the resource named in its attribute, which is how
	/// modelling tools can list and explain it.
	/// </summary>
	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSQLLikeCaseInsensitive")]
	internal partial class SqlLikeCaseInsensitiveOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSelect")]
	internal partial class SelectOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSize")]
	internal partial class SizeOperation : OclOperationBase
	{
	}

	/// <summary>
	/// The help key is spelled with a lower-case "union"; resource lookup goes by this exact
	/// string, so it must match the resource name as written.
	/// </summary>
	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpunion")]
	internal partial class UnionOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpModifiedSinceTimeStamp")]
	internal partial class ModifiedSinceTimeStampOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpLength")]
	internal partial class LengthOperation : StringOperationBase
	{
	}

	/// <summary>
	/// Shared base for the string operations; it adds no members here, so the grouping is only in
	/// the type hierarchy.
	/// </summary>
	internal abstract partial class StringOperationBase : OclOperationBase
	{
	}

	/// <summary>
	/// The key uses "toLower" while ToUpper uses "ToUpper"; keep each spelling as it is, since the
	/// lookup matches the exact string.
	/// </summary>
	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelptoLower")]
	internal partial class ToLowerOperation : StringOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpToUpper")]
	internal partial class ToUpperOperation : StringOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAllInstancesAtTime")]
	internal partial class AllInstancesAtTimeOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAllLoadedObjects")]
	internal partial class AllLoadedObjectsOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAllSubClasses")]
	internal partial class AllSubClassesOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAllSuperTypes")]
	internal partial class AllSuperTypesOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAppend")]
	internal partial class AppendOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAsBag")]
	internal partial class AsBagOperation : CollectionConversionOperationBase
	{
	}

	/// <summary>
	/// Shared base for asBag, asSequence and asSet; it declares no members, so any shared
	/// conversion behaviour lives outside this file.
	/// </summary>
	internal abstract partial class CollectionConversionOperationBase : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAsSequence")]
	internal partial class AsSequenceOperation : CollectionConversionOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAsSet")]
	internal partial class AsSetOperation : CollectionConversionOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpasString")]
	internal partial class AsStringOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAssociationEnds")]
	internal partial class AssociationEndsOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpat")]
	internal partial class AtOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAtTime")]
	internal partial class AtTimeOperation : OclOperationBase
	{
	}
}
