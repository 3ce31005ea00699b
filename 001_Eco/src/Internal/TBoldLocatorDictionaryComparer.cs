using System;
using System.Collections.Generic;
using System.Collections;
using Borland.Delphi;

namespace Eco.Internal
{
	[TUnitName("Eco.Internal.BoldSystem")]
	public partial class TBoldLocatorDictionaryComparer : System.Collections.IEqualityComparer
	{
		/// <summary>
		/// Factory for TBoldLocatorDictionaryComparer. Its static constructor forces the comparer's
		/// class constructor to run. CreateInstance returns a new comparer on every call.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class LocatorDictionaryComparerFactory : Borland.Delphi.ClassHandle
		{
			public LocatorDictionaryComparerFactory() : base()
			{
				FInstanceTypeHandle = typeof(TBoldLocatorDictionaryComparer).TypeHandle;
			}

			static LocatorDictionaryComparerFactory()
			{
				tw = new Eco.Internal.TBoldLocatorDictionaryComparer.LocatorDictionaryComparerFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldLocatorDictionaryComparer).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				object Result = default(object);
				Result = new TBoldLocatorDictionaryComparer();

				return Result;
			}
		}

	}
}
