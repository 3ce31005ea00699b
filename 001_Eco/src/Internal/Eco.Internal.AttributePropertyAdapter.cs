/*
 * Adapts a single-valued attribute member so it can be read and written as a primitive model
 * element. Writes go through set_AsObject, which converts a value of another runtime type to the
 * feature's type through the type system, or rejects it. Reads call AutoSubscribe before taking
 * the current value from GetAsObject, then wrap that value as a constant, a variable, a one-item
 * ordered set or a one-item list. A nested factory creates the adapters, and most of the remaining
 * members forward to the base adapter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Eco.Internal
{
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.AttributePropertyAdapter")]
    public class TBoldAttributePropertyAdapter : TBoldMemberPropertyAdapter, Eco.ObjectRepresentation.IPrimitive, Eco.ObjectRepresentation.IElement
    {
      [CLSCompliant(false)]
      [ComVisible(false)]
      public class AttributePropertyAdapterFactory : TBoldMemberPropertyAdapter.AdapterMetaclass
      {
        public AttributePropertyAdapterFactory()
        {
          FInstanceTypeHandle = typeof(TBoldAttributePropertyAdapter).TypeHandle;
          FClassParent = TBoldMemberPropertyAdapter.AdapterMetaclass.adi;
        }
        /// <summary>
        /// The static constructor creates one factory instance and forces the adapter class's own
        /// static constructor to run before any factory use.
        /// </summary>
        static AttributePropertyAdapterFactory() { adp = new AttributePropertyAdapterFactory(); RuntimeHelpers.RunClassConstructor(typeof(TBoldAttributePropertyAdapter).TypeHandle); }
        /// <summary>
        /// Returns a new adapter for each call; instances are not cached here.
        /// </summary>
        public virtual System.Object CreateAdapter(Eco.Cache.Locator Locator, MemberFrontsidePolicy MemberPolicy)
        {
          System.Object result = new TBoldAttributePropertyAdapter(Locator, MemberPolicy);
          return result;
        }
      }
      /// <summary>
      /// A read-only clone is a constant holding the current value, while a writable clone is a
      /// fresh variable of the same data type whose value is then set separately.
      /// </summary>
      public override Eco.ObjectRepresentation.IElement CloneValue(Boolean readOnly)
      {
        Eco.ObjectRepresentation.IElement result;
        this.AutoSubscribe();
        if (readOnly)
        {
          result = (this.FrontsidePolicy.VariableFactory).CreateConstant((Eco.UmlRt.IClassifier)this.get_UMLDataType(), this.GetAsObject());
        }
        else
        {
          result = (this.FrontsidePolicy.VariableFactory).CreateVariable((Eco.UmlRt.IClassifier)this.get_UMLDataType());
          result.AsObject = this.GetAsObject();
        }

        return result;
      }

      public override Eco.ObjectRepresentation.ContentType get_ContentType()
      {
        Eco.ObjectRepresentation.ContentType result;
        result = default(Eco.ObjectRepresentation.ContentType);

        return result;
      }

      /// <summary>
      /// Values whose runtime type already equals the feature's ObjectType, and null, pass straight
      /// to the base setter. For example, an Int64 given to an attribute typed as Int32 is
      /// converted by AssignConvertAsObject only if the type system maps Int64 to a primitive
      /// classifier; otherwise ThrowIncompatibleTypes raises an error.
      /// </summary>
      public override void set_AsObject(Object value)
      {
        ValueBox LocalEv; LocalEv.value = value;
        if (LocalEv.value != null && !Object.Equals(LocalEv.value.GetType(), MemberPolicy.Feature.Type_.ObjectType))
        {
          Eco.UmlRt.IClassifier SourceClassifier;
          SourceClassifier = this.MemberPolicy.Owner.Owner.TypeSystem.GetClassifierByType(LocalEv.value.GetType());
          if (SourceClassifier is Eco.UmlRt.IPrimitiveType)
          {
            try
            {
              LocalEv.value = (SourceClassifier as Eco.UmlRt.IPrimitiveType).AssignConvertAsObject(LocalEv.value, this.MemberPolicy.Feature.Type_);
            }
            catch (System.Exception ex)
            {
              // Any conversion failure, including a wrapped non-Exception throw, is replaced by
              // the InvalidOperationException from ThrowIncompatibleTypes.
              System.Object E = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? (ex as System.Runtime.CompilerServices.RuntimeWrappedException).WrappedException : ex;
              Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
              ThrowIncompatibleTypes(ref LocalEv, this);
              Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
            }
          }
          else
          {
            ThrowIncompatibleTypes(ref LocalEv, this);
          }
        }
        base.set_AsObject(LocalEv.value);
      }

      /// <summary>
      /// Wraps the current value, even null, in a one-element array and returns it as a constant
      /// ordered set of this attribute's type.
      /// </summary>
      public override Eco.ObjectRepresentation.IElementCollection GetAsCollection()
      {
        Eco.ObjectRepresentation.IElementCollection result;
        System.Object[] values; values = new System.Object[1];
        this.AutoSubscribe();
        values[0] = this.GetAsObject();
        result = (Eco.ObjectRepresentation.IElementCollection) this.FrontsidePolicy.VariableFactory.CreateConstant((Eco.UmlRt.IClassifier)this.get_UMLType().CollectionType.CollectionKinds.OrderedSetType, (System.Object)values);

        return result;
      }

      /// <summary>
      /// Always returns exactly one item; the cast to T throws if the stored value is not a T.
      /// </summary>
      public override System.Collections.Generic.IList<T> GetAsIList<T>()
      {
        System.Collections.Generic.IList<T> result;
        this.AutoSubscribe();
        List<T> list;
        list = new List<T>();
        list.Add((T)this.GetAsObject());

        result = list;

        return result;
      }

      /// <summary>
      /// Compares by value: for example, 5 and a boxed 5 are equal, two nulls are equal, and null
      /// against 3 is not. A null element counts as a null value.
      /// </summary>
      public override bool IsEqual(Eco.ObjectRepresentation.IElement element)
      {
        bool result;
        this.AutoSubscribe();
        System.Object LocalValue = this.GetAsObject();
        System.Object OtherValue = (element != null ? element.AsObject : null);
        if (LocalValue != null)
        {
          result = LocalValue.Equals(OtherValue);
        }
        else
        {
          result = OtherValue == null;
        }

        return result;
      }

      /// <summary>
      /// A null value hashes to 0, so two null attributes that IsEqual matches also share a hash
      /// code.
      /// </summary>
      public override int GetIsEqualHashCode()
      {
        int result;
        this.AutoSubscribe();
        System.Object LocalValue = this.GetAsObject();
        if (LocalValue != null)
        {
          result = LocalValue.GetHashCode();
        }
        else
        {
          result = 0;
        }

        return result;
      }

      /// <summary>
      /// A null element throws here, whereas the object reference adapter treats it as clearing.
      /// </summary>
      public override void Assign(Eco.ObjectRepresentation.IElement element)
      {
        if (element != null)
        {
          set_AsObject((element != null ? element.AsObject :null));
        }
        else
        {
          throw (new System.ArgumentNullException("Element"));
        }

      }

      Eco.UmlRt.IDataType Eco.ObjectRepresentation.IPrimitive.UmlDataType
      {
        get
        {
          Eco.UmlRt.IDataType result;
          result = (Eco.UmlRt.IDataType)this.MemberPolicy.Feature.Type_;

          return result;
        }

      }

      static TBoldAttributePropertyAdapter()
      {
        RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.AttributePropertyAdapter).TypeHandle);
      }

      public TBoldAttributePropertyAdapter(Eco.Cache.Locator Locator, MemberFrontsidePolicy MemberPolicy) : base(Locator, MemberPolicy)
      {
      }

      /// <summary>
      /// The `new` forwarders below hide the base members without changing their behaviour; calls
      /// through a base-typed reference reach the same code.
      /// </summary>
      public new void SubscribeToValue(Eco.Subscription.ISubscriber subscriber)
      {
        base.SubscribeToValue(subscriber);
      }

      public new Boolean get_Mutable()
      {
        return base.get_Mutable();
      }

      public new Boolean get_ReadOnly()
      {
        return base.get_ReadOnly();
      }

      public new Boolean get_IsProperty()
      {
        return base.get_IsProperty();
      }

      public override Eco.UmlRt.IClassifier get_UMLType()
      {
        return base.get_UMLType();
      }

      public new System.Object get_AsObject()
      {
        return base.get_AsObject();
      }

      public override T GetValue<T>()
      {
        T result = default(T);
        {
          result = base.GetValue<T>();
        }

        return result;
      }

      public new void SetValue<T>(T value)
      {
        base.SetValue(value);
      }

      /// <summary>
      /// Called only with a non-null value, so GetType and ToString are safe here. It formats the
      /// owner name, the feature name, the value's runtime type, the value itself and the expected
      /// ObjectType into the error message.
      /// </summary>
      private static void ThrowIncompatibleTypes([In] ref ValueBox LocalEv, [In] TBoldAttributePropertyAdapter Self)
      {
        throw new System.InvalidOperationException(String.Format
        (System.Globalization.CultureInfo.CurrentCulture, (Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sIncompatibleTypesInSetAsObject")),
        ((Eco.UmlRt.IModelElement)((Eco.UmlRt.IFeature)Self.MemberPolicy.Feature).Owner).Name,
        ((Eco.UmlRt.IModelElement)Self.MemberPolicy.Feature).Name,
        LocalEv.value.GetType().ToString(),
        LocalEv.value.ToString(),
        Self.MemberPolicy.Feature.Type_.ObjectType.ToString()));
      }


        /// <summary>
        /// Explicit IElement members route to the methods above, so interface callers also get
        /// set_AsObject's conversion.
        /// </summary>
        object Eco.ObjectRepresentation.IElement.AsObject { get => get_AsObject(); set => set_AsObject(value); }
        Eco.ObjectRepresentation.ContentType Eco.ObjectRepresentation.IElement.ContentType => get_ContentType();
        bool Eco.ObjectRepresentation.IElement.ReadOnly => get_ReadOnly();
        bool Eco.ObjectRepresentation.IElement.Mutable => get_Mutable();
    }
}
