/*
 * Adapts a member that holds one object reference, so the same member can act as an element, an
 * object and a container of zero or one objects. Nearly every reader calls AutoSubscribe, then
 * resolves the referred object's locator through ReferredLocator, which reads GetAsObject. When
 * the reference is set, the call forwards to that locator, and when it is empty the method returns
 * a fixed empty-state answer: count 0, not deleted, null reason, empty string. Assign, Clear and
 * set_ObjectInstance all end in set_AsObject, which passes the value to the base setter unchanged.
 * A nested factory creates the adapters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Eco.Internal
{
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.ObjectReferencePropertyAdapter")]
    public class TBoldObjectReferencePropertyAdapter : TBoldMemberPropertyAdapter, Eco.ObjectRepresentation.IObjectReference, Eco.ObjectRepresentation.IFeatured, Eco.ObjectRepresentation.IElement, Eco.ObjectRepresentation.IObject, Eco.ObjectRepresentation.IObjectContainer
    {
      [CLSCompliant(false)]
      [ComVisible(false)]
      public class ObjectReferencePropertyAdapterFactory : TBoldMemberPropertyAdapter.AdapterMetaclass
      {
        public ObjectReferencePropertyAdapterFactory()
        {
          FInstanceTypeHandle = typeof(TBoldObjectReferencePropertyAdapter).TypeHandle;
          FClassParent = TBoldMemberPropertyAdapter.AdapterMetaclass.adi;
        }
        /// <summary>
        /// Creates the single factory instance and makes sure the adapter's static constructor has
        /// run.
        /// </summary>
        static ObjectReferencePropertyAdapterFactory() { adq = new ObjectReferencePropertyAdapterFactory(); RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectReferencePropertyAdapter).TypeHandle); }
        public virtual System.Object CreateAdapter(Eco.Cache.Locator Locator, MemberFrontsidePolicy MemberPolicy)
        {
          System.Object result = new TBoldObjectReferencePropertyAdapter(Locator, MemberPolicy);
          return result;
        }
      }
      /// <summary>
      /// Unlike the attribute adapter, this reports a fixed content type for object references.
      /// </summary>
      public override Eco.ObjectRepresentation.ContentType get_ContentType()
      {
        Eco.ObjectRepresentation.ContentType result;
        result = Eco.ObjectRepresentation.ContentType.ctObjectReference;

        return result;
      }

      /// <summary>
      /// The UML type is the member's class from get_UMLClass instead of the base type lookup.
      /// </summary>
      public override Eco.UmlRt.IClassifier get_UMLType()
      {
        Eco.UmlRt.IClassifier result;
        result = this.get_UMLClass();

        return result;
      }

      /// <summary>
      /// If an object is referenced, the referred locator builds its own collection. Otherwise a
      /// constant ordered set of the feature's collection type is built from the one-slot values
      /// array, whose slot is never filled.
      /// </summary>
      public override Eco.ObjectRepresentation.IElementCollection GetAsCollection()
      {
        Eco.ObjectRepresentation.IElementCollection result;
        System.Object[] values; values = new Object[1];
        Eco.Internal.DefaultFrontsideLocator LocalLocator;
        this.AutoSubscribe();
        LocalLocator = this.ReferredLocator();
        if (LocalLocator != null)
        {
          result = (LocalLocator as Eco.ObjectRepresentation.IElement).GetAsCollection();
        }
        else
        {
          result = (Eco.ObjectRepresentation.IElementCollection) this.FrontsidePolicy.VariableFactory.CreateConstant((Eco.UmlRt.IClassifier)((this.MemberPolicy.Feature.Type_).CollectionType).CollectionKinds.OrderedSetType, (System.Object)values);

        }

        return result;
      }

      /// <summary>
      /// Returns an empty list for an empty reference and one item otherwise; the cast throws if
      /// the referred object is not a T.
      /// </summary>
      public override System.Collections.Generic.IList<T> GetAsIList<T>()
      {
        System.Collections.Generic.IList<T> result;
        List<T> list;
        System.Object LocalObject;
        this.AutoSubscribe();
        LocalObject = this.GetAsObject();
        list = new List<T>();
        if (LocalObject != null)
        {
          list.Add((T)LocalObject);
        }

        result = list;

        return result;
      }

      /// <summary>
      /// When an object is referenced, equality is decided by the referred locator. When the
      /// reference is empty, it equals any IObject whose container count is 0, so two empty
      /// references compare equal. Non-object elements never match.
      /// </summary>
      public override bool IsEqual(Eco.ObjectRepresentation.IElement element)
      {
        bool result;
        Eco.Internal.DefaultFrontsideLocator LocalLocator;
        this.AutoSubscribe();
        LocalLocator = this.ReferredLocator();
        if (LocalLocator != null)
        {
          result = (LocalLocator as Eco.ObjectRepresentation.IElement).IsEqual(element);
        }
        else
        {
          if (element is Eco.ObjectRepresentation.IObject)
          {
            result = ((element as Eco.ObjectRepresentation.IObjectContainer).Count == 0);
          }
          else
          {
            result = false;
          }
        }

        return result;
      }

      /// <summary>
      /// Uses the referred locator's hash code, or 0 when empty, so equal empty references hash
      /// alike.
      /// </summary>
      public override int GetIsEqualHashCode()
      {
        int result;
        Eco.Internal.DefaultFrontsideLocator LocalLocator;
        this.AutoSubscribe();
        LocalLocator = this.ReferredLocator();
        if (LocalLocator != null)
        {
          result = (LocalLocator).GetHashCode();
        }
        else
        {
          result = 0;
        }

        return result;
      }

      /// <summary>
      /// A null element clears the reference instead of throwing.
      /// </summary>
      public override void Assign(Eco.ObjectRepresentation.IElement element)
      {
        if (element != null)
        {
          set_AsObject((element != null ? element.AsObject :null));
        }
        else
        {
          set_AsObject(null);
        }

      }

      /// <summary>
      /// The read-only branch returns the referred locator itself rather than a copy. When nothing
      /// is referenced, it returns a constant of the class holding null. The writable branch
      /// creates a new variable of the class and copies the referent into it.
      /// </summary>
      public override Eco.ObjectRepresentation.IElement CloneValue(Boolean @readonly)
      {
        Eco.ObjectRepresentation.IElement result;
        Eco.ObjectRepresentation.IElement LocalElement;
        this.AutoSubscribe();
        LocalElement = this.ReferredLocator();
        if (LocalElement == null)
        {
          LocalElement = this.FrontsidePolicy.VariableFactory.CreateConstant(this.get_UMLClass(), null);
        }

        if (@readonly)
        {
          result = LocalElement;
        }
        else
        {
          result = this.FrontsidePolicy.VariableFactory.CreateVariable(this.get_UMLClass());
          result.AsObject = LocalElement.AsObject;
        }

        return result;
      }

      /// <summary>
      /// An empty reference has no property collection, so this throws InvalidOperationException
      /// instead of returning null.
      /// </summary>
      public Eco.ObjectRepresentation.IPropertyCollection get_Properties()
      {
        Eco.ObjectRepresentation.IPropertyCollection result;
        this.AutoSubscribe();
        result = this.ReferredLocator();
        if (result == null)
        {
          throw new System.InvalidOperationException(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sObjectNotAssigned"));
        }

        return result;
      }

      /// <summary>
      /// Reports 1 when an object is referenced and 0 when empty, which lets the reference act as a
      /// container of at most one object.
      /// </summary>
      public Int32 get_Count()
      {
        int result;
        this.AutoSubscribe();
        result = this.ReferredLocator() != null ? 1 : 0;

        return result;
      }

      public void Clear()
      {
        set_AsObject(null);
      }

      /// <summary>
      /// Relies on GetAsCollection yielding an IObjectList; the cast throws otherwise.
      /// </summary>
      public Eco.ObjectRepresentation.IObjectList GetAsList()
      {
        Eco.ObjectRepresentation.IObjectList result;
        result = (Eco.ObjectRepresentation.IObjectList) this.GetAsCollection();

        return result;
      }

      /// <summary>
      /// An empty reference reports the type system's predefined NullType as its class.
      /// </summary>
      Eco.UmlRt.IClass Eco.ObjectRepresentation.IObjectContainer.UmlClass
      {
        get
        {
          Eco.UmlRt.IClass result;
          Eco.Internal.DefaultFrontsideLocator LocalLocator;
          LocalLocator = this.ReferredLocator();
          if (LocalLocator != null)
          {
            result = LocalLocator.get_UMLClass();
          }
          else
          {
            result = (Eco.UmlRt.IClass)this.FrontsidePolicy.TypeSystem.PredefinedTypes.NullType;
          }

          return result;
        }

      }

      public Eco.ObjectRepresentation.IEcoServiceProvider get_ServiceProvider()
      {
        Eco.ObjectRepresentation.IEcoServiceProvider result;
        result = this.FrontsidePolicy.ServiceProvider;

        return result;
      }

      /// <summary>
      /// The deletion queries below answer false or null for an empty reference, and otherwise
      /// forward to the referred locator.
      /// </summary>
      public System.Boolean get_Deleted()
      {
        bool result;
        Eco.Internal.DefaultFrontsideLocator LocalLocator;
        this.AutoSubscribe();
        LocalLocator = this.ReferredLocator();
        if (LocalLocator != null)
        {
          result = LocalLocator.get_Deleted();
        }
        else
        {
          result = false;
        }

        return result;
      }

      public System.Boolean get_IsDeletable()
      {
        bool result;
        Eco.Internal.DefaultFrontsideLocator LocalLocator;
        this.AutoSubscribe();
        LocalLocator = this.ReferredLocator();
        if (LocalLocator != null)
        {
          result = LocalLocator.get_IsDeletable();
        }
        else
        {
          result = false;
        }

        return result;
      }

      public Eco.ObjectRepresentation.INonDeletableReason get_NonDeletableReason()
      {
        Eco.ObjectRepresentation.INonDeletableReason result;
        Eco.Internal.DefaultFrontsideLocator LocalLocator;
        this.AutoSubscribe();
        LocalLocator = this.ReferredLocator();
        if (LocalLocator != null)
        {
          result = LocalLocator.get_NonDeletableReason();
        }
        else
        {
          result = null;
        }

        return result;
      }

      /// <summary>
      /// An empty reference is shown as an empty string.
      /// </summary>
      public System.String get_DefaultStringRepresentation()
      {
        string result;
        Eco.Internal.DefaultFrontsideLocator LocalLocator;
        this.AutoSubscribe();
        LocalLocator = this.ReferredLocator();
        if (LocalLocator != null)
        {
          result = LocalLocator.get_DefaultStringRepresentation();
        }
        else
        {
          result = "";
        }

        return result;
      }

      /// <summary>
      /// Casts the held object directly; null stays null, and an object that is not an
      /// IObjectProvider throws.
      /// </summary>
      public Eco.ObjectRepresentation.IObjectProvider get_AsIObjectProvider()
      {
        Eco.ObjectRepresentation.IObjectProvider result;
        this.AutoSubscribe();
        result = (Eco.ObjectRepresentation.IObjectProvider)this.GetAsObject();

        return result;
      }

      /// <summary>
      /// Deletes the referred object, not the reference, and does nothing when the reference is
      /// empty.
      /// </summary>
      public void Delete()
      {
        var LocalLocator = this.ReferredLocator();

        if (LocalLocator != null)
          LocalLocator.Delete();
      }

      /// <summary>
      /// Returns the referred locator as the object instance, or null when empty.
      /// </summary>
      public Eco.ObjectRepresentation.IObjectInstance get_ObjectInstance()
      {
        Eco.ObjectRepresentation.IObjectInstance result;
        this.AutoSubscribe();
        result = this.ReferredLocator();

        return result;
      }

      /// <summary>
      /// Stores the instance's AsObject through set_AsObject; null clears the reference.
      /// </summary>
      public void set_ObjectInstance(Eco.ObjectRepresentation.IObjectInstance value)
      {
        set_AsObject((value != null ? ((Eco.ObjectRepresentation.IElement)value).AsObject :null));

      }

      /// <summary>
      /// Central lookup used by most members: it maps the current front-end value to its locator,
      /// and the members treat a null result as an empty reference.
      /// </summary>
      private Eco.Internal.DefaultFrontsideLocator ReferredLocator()
      {
        Eco.Internal.DefaultFrontsideLocator result;
        result = FrontsideUtils.GetLocatorFromFrontendObject(this.GetAsObject());

        return result;
      }

      static TBoldObjectReferencePropertyAdapter()
      {
        RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.ObjectReferencePropertyAdapter).TypeHandle);
      }

      public TBoldObjectReferencePropertyAdapter(Eco.Cache.Locator Locator, MemberFrontsidePolicy MemberPolicy) : base(Locator, MemberPolicy)
      {
      }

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

      public new System.Object get_AsObject()
      {
        return base.get_AsObject();
      }

      /// <summary>
      /// No type conversion or check happens here, unlike the attribute adapter; the value goes
      /// straight to the base setter.
      /// </summary>
      public override void set_AsObject(Object value)
      {
        base.set_AsObject(value);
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
        /// Explicit interface members route to the methods above. AsIObject and ObjectInstance both
        /// return the referred locator, or null when empty.
        /// </summary>
        object Eco.ObjectRepresentation.IElement.AsObject { get => get_AsObject(); set => set_AsObject(value); }
        Eco.ObjectRepresentation.ContentType Eco.ObjectRepresentation.IElement.ContentType => get_ContentType();
        bool Eco.ObjectRepresentation.IElement.ReadOnly => get_ReadOnly();
        bool Eco.ObjectRepresentation.IElement.Mutable => get_Mutable();
        Eco.ObjectRepresentation.IPropertyCollection Eco.ObjectRepresentation.IFeatured.Properties => get_Properties();
        Eco.ObjectRepresentation.IObjectInstance Eco.ObjectRepresentation.IObject.ObjectInstance => get_ObjectInstance();
        Eco.ObjectRepresentation.IObject Eco.ObjectRepresentation.IObjectProvider.AsIObject() => get_ObjectInstance();
        int Eco.ObjectRepresentation.IObjectContainer.Count => get_Count();
    }
}
