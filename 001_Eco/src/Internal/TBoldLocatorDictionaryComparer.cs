/*
 * Equality comparer for hashed collections that treats a cache locator as its ObjectId, so a
 * locator and the id it carries land on the same key. Equals and GetHashCode both reduce their
 * arguments through KeyOf, so equal keys always get equal hash codes. A nested class-reference
 * type holds the static handle tw and builds new comparer instances.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Borland.Delphi;

namespace Eco.Internal
{
	[TUnitName("Eco.Internal.BoldSystem")]
	public partial class TBoldLocatorDictionaryComparer : System.Collections.IEqualityComparer
	{
		/// <summary>The class reference of the comparer.</summary>
		public static LocatorDictionaryComparerFactory tw;

		/// <summary>
		/// A locator stands for its ObjectId, so a locator and a bare id of the same object are
		/// the same key.
		/// </summary>
		private static object KeyOf(object value)
		{
			Eco.Internal.CoreGate.IDefaultCacheLocatorInternal locator = value as Eco.Internal.CoreGate.IDefaultCacheLocatorInternal;
			return locator != null ? locator.ObjectId : value;
		}

		public new bool Equals(object x, object y)
		{
			return object.Equals(KeyOf(x), KeyOf(y));
		}

		public int GetHashCode(object obj)
		{
			object key = KeyOf(obj);
			// A null key hashes to 0, which matches object.Equals(null, null) being true, so null
			// can be looked up like any other key.
			return key == null ? 0 : key.GetHashCode();
		}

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
