/*
 * Pairs each of four OCL operation classes with a nested factory that derives from ClassHandle.
 * Each factory records its operation's type handle in FInstanceTypeHandle. Its static constructor
 * builds one instance of the factory and forces the operation class's static constructor to run.
 * CreateInstance then makes new operation objects. The four factories differ only in the operation
 * type they name.
 */
namespace Eco.Internal
{

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Eco.Ocl.Support;

[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpObjectTimeStamp")]
internal partial class ObjectTimeStampOperation: OclOperationBase
{
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class ObjectTimeStampFactory: ClassHandle
	{
		public ObjectTimeStampFactory()
		{
		// The handle stored is that of the outer operation type, not the factory's own, so it
		// names the same type that CreateInstance constructs.
		FInstanceTypeHandle = typeof(ObjectTimeStampOperation).TypeHandle;
		}
		
		private static ObjectTimeStampFactory aae;

		static ObjectTimeStampFactory()
		{
			aae = new ObjectTimeStampFactory();
			// Creating the factory type thereby also initializes the outer operation type's
			// statics, whether or not that type was used before.
			RuntimeHelpers.RunClassConstructor(typeof(ObjectTimeStampOperation).TypeHandle);
		}
		
		/// <summary>
		/// Returns a new operation on every call, typed as object.
		/// </summary>
		public virtual object CreateInstance() {object a = new ObjectTimeStampOperation();return a;}
	}
	
}

[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpoclGetStates")]
internal partial class GetStatesOperation: OclOperationBase
{
	[ComVisible(false)]
	[CLSCompliant(false)]
	public class GetStatesFactory: ClassHandle
	{
		public GetStatesFactory()
		{
		FInstanceTypeHandle = typeof(GetStatesOperation).TypeHandle;
		}
		
		private static GetStatesFactory aaf;

		static GetStatesFactory()
		{
			aaf = new GetStatesFactory();
			// This follows the same order as the other factories: first the shared instance is
			// stored, then GetStatesOperation is initialized.
			RuntimeHelpers.RunClassConstructor(typeof(GetStatesOperation).TypeHandle);
		}
		
		public virtual object CreateInstance() {object a = new GetStatesOperation();return a;}
	}
	
}

[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpoclGetTriggers")]
internal partial class GetTriggersOperation: OclOperationBase
{
	[ComVisible(false)]
	[CLSCompliant(false)]
	public class GetTriggersFactory: ClassHandle
	{
		public GetTriggersFactory()
		{
		FInstanceTypeHandle = typeof(GetTriggersOperation).TypeHandle;
		}
		
		private static GetTriggersFactory aag;

		static GetTriggersFactory()
		{
			aag = new GetTriggersFactory();
			RuntimeHelpers.RunClassConstructor(typeof(GetTriggersOperation).TypeHandle);
		}
		
		public virtual object CreateInstance() {object a = new GetTriggersOperation();return a;}
	}
	
}

[EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpoclIsInState")]
internal partial class IsInStateOperation: OclOperationBase
{
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class IsInStateFactory: ClassHandle
	{
		public IsInStateFactory()
		{
		FInstanceTypeHandle = typeof(IsInStateOperation).TypeHandle;
		}
		
		private static IsInStateFactory aah;

		static IsInStateFactory()
		{
			aah = new IsInStateFactory();
			RuntimeHelpers.RunClassConstructor(typeof(IsInStateOperation).TypeHandle);
		}
		
		/// <summary>
		/// No state is shared between the IsInStateOperation objects that this method creates.
		/// </summary>
		public virtual object CreateInstance() {object a = new IsInStateOperation();return a;}
	}
	
}
}
