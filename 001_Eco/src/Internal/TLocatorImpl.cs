/*
 * Holds the cached state of one object of a UML class: its contents array and its identity. The id
 * setter keeps only the key of a plain DefaultId, and the getter rebuilds a DefaultId from that
 * key and the class's internal index.
 */
namespace Eco.Internal
{
	using System;
	using Eco.Internal.CoreGate;
	using Eco.DataRepresentation;
	using Eco;

	[Borland.Delphi.TUnitName("Eco.Internal.DefaultCacheAndFrontsideLocator")]
	public class TLocatorImpl : DefaultFrontsideLocator, IDefaultCacheLocatorInternal
	{
		private object[] fContents;
		public object[] Contents
		{
			get
			{
				return fContents;
			}
			set
			{
				this.fContents = value;
			}
		}
		private object fIdOrKey;

		public ObjectId ObjectId
		{
			get
			{
				ObjectId lResult = fIdOrKey as DataRepresentation.ObjectId;
				if (lResult==null)
				{
					lResult = new DataRepresentation.DefaultId(fIdOrKey, get_UMLClass().InternalIndex);
				}
				return lResult;
			}
			set
			{
				if (value.ClassId != ClassPolicy.UmlClass.InternalIndex)
				{
					throw new Exception("Internal error, wrong Id of wrong class");
				}
				// Only an exact DefaultId whose key is not itself an ObjectId is reduced to its
				// key, because the getter's cast would otherwise return such a key directly
				// instead of rebuilding the id.
				if (object.Equals(value.GetType(), typeof(Eco.DataRepresentation.DefaultId))
					&& !(value.Key is Eco.DataRepresentation.ObjectId))
				{
					fIdOrKey = value.Key;
				}
				else
				{
					fIdOrKey = value;
				}
			}
		}

		static TLocatorImpl()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.DefaultCacheAndFrontsideLocator).TypeHandle);
		}

		public TLocatorImpl(object owner, Eco.UmlRt.IClass UmlClass)
			: base(owner, UmlClass)
		{
		}

		#region IDefaultCacheLocatorInternal Members

		Eco.UmlRt.IClass IDefaultCacheLocatorInternal.UmlClass
		{
			get { return this.get_UMLClass(); }
		}

		#endregion
	}

}
