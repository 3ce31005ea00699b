using Eco.Ocl.Support;

namespace Eco.Internal
{
	/// <summary>
	/// Each operation's help text is taken from the resource named in its attribute, which is how
	/// modelling tools can list and explain it.
	/// </summary>
	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSQLLikeCaseInsensitive")]
	internal class SqlLikeCaseInsensitiveOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSelect")]
	internal class SelectOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSize")]
	internal class SizeOperation : OclOperationBase
	{
	}

	/// <summary>
	/// The help key is spelled with a lower-case "union"; resource lookup goes by this exact
	/// string, so it must match the resource name as written.
	/// </summary>
	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpunion")]
	internal class UnionOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpModifiedSinceTimeStamp")]
	internal class ModifiedSinceTimeStampOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpLength")]
	internal class LengthOperation : StringOperationBase
	{
	}

	/// <summary>
	/// Shared base for the string operations; it adds no members here, so the grouping is only in
	/// the type hierarchy.
	/// </summary>
	internal abstract class StringOperationBase : OclOperationBase
	{
	}

	/// <summary>
	/// The key uses "toLower" while ToUpper uses "ToUpper"; keep each spelling as it is, since the
	/// lookup matches the exact string.
	/// </summary>
	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelptoLower")]
	internal class ToLowerOperation : StringOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpToUpper")]
	internal class ToUpperOperation : StringOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAllInstancesAtTime")]
	internal class AllInstancesAtTimeOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAllLoadedObjects")]
	internal class AllLoadedObjectsOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAllSubClasses")]
	internal class AllSubClassesOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAllSuperTypes")]
	internal class AllSuperTypesOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAppend")]
	internal class AppendOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAsBag")]
	internal class AsBagOperation : CollectionConversionOperationBase
	{
	}

	/// <summary>
	/// Shared base for asBag, asSequence and asSet; it declares no members, so any shared
	/// conversion behaviour lives outside this file.
	/// </summary>
	internal abstract class CollectionConversionOperationBase : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAsSequence")]
	internal class AsSequenceOperation : CollectionConversionOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAsSet")]
	internal class AsSetOperation : CollectionConversionOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpasString")]
	internal class AsStringOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAssociationEnds")]
	internal class AssociationEndsOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpat")]
	internal class AtOperation : OclOperationBase
	{
	}

	[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAtTime")]
	internal class AtTimeOperation : OclOperationBase
	{
	}
}
