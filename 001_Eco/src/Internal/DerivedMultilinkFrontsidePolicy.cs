/*
 * Frontside policy for a derived association end that has many targets. Each retrieval builds a
 * fresh read-only FrontsideDerivedMultilinkAdapter instead of returning the computed list, and the
 * adapter re-reads the derived value on every access. The adapter's element type comes from the
 * target class's ObjectType. The closed generic adapter type is computed on first use and cached
 * in fAdapterType.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;
using Eco.Cache;
using Eco.Framework;
using Eco.Services;
using Eco.UmlRt;

namespace Eco.Internal {
  /// <summary>
  /// DerivedMultilinkFrontsidePolicy extends DerivedMemberFrontsidePolicy with
  /// a frontside adapter
  /// </summary>
  [Borland.Delphi.TUnitName("Eco.Internal.FrontsidePolicy")]
  public class DerivedMultilinkFrontsidePolicy : DerivedMemberFrontsidePolicy {
    public IAssociationEnd fAssocEnd;
    public Type fAdapterType;
    public Type GetAdapterType() {
      Type getAdapterType_result = default(Type);
      // Builds the closed type lazily. A throwaway FrontsideDerivedMultilinkAdapter<object>
      // supplies the open generic definition, which is then closed over the end's ObjectType. For
      // example, an end whose class has ObjectType Person yields
      // FrontsideDerivedMultilinkAdapter<Person>.
      if ((object)fAdapterType == null) {
        Type Target = ((IClassifier)AssociationEnd.Class_).ObjectType;
        // Falls back to object when the classifier has no ObjectType, giving the untyped adapter.
        if ((object)Target == null) {
          Target = typeof(object);
        }
        object Spec = new FrontsideDerivedMultilinkAdapter<object>(null, null);
        fAdapterType = Spec.GetType().GetGenericTypeDefinition().MakeGenericType(Target);
      }
      getAdapterType_result = fAdapterType;
      return getAdapterType_result;
    }
    public DerivedMultilinkFrontsidePolicy(IAssociationEnd assocEnd, ClassFrontsidePolicy owner) : base(assocEnd, owner) {
      fAssocEnd = assocEnd;
    }
    public override object RetrieveMemberValue(Locator locator) {
      Type T = GetAdapterType();
      // Creates a new adapter on every call through reflection, passing the locator and this
      // policy to its (Locator, DerivedMemberFrontsidePolicy) constructor; no adapter is kept per
      // locator.
      object result = global::System.Activator.CreateInstance(T, new object[] { locator, this });
      return result;
    }
    /// <summary>
    /// Builds the adapter exactly as RetrieveMemberValue does.
    /// </summary>
    public override object RetrieveAutoSubscribedMemberValue(Locator locator, IAutoSubscriptionService AutoSubscriptionService) {
      Type T = GetAdapterType();
      object result = global::System.Activator.CreateInstance(T, new object[] { locator, this });
      return result;
    }
    /// <summary>
    /// The association end handled by this policy
    /// </summary>
    [Browsable(false)]
    public IAssociationEnd AssociationEnd {
      get {
        IAssociationEnd result = fAssocEnd;
        return result;
      }
    }
    static DerivedMultilinkFrontsidePolicy() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Eco.Internal.Units.FrontsidePolicy).TypeHandle);
    }
  } // DerivedMultilinkFrontsidePolicy
} // Eco.Internal
