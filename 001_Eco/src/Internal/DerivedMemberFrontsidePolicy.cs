/*
 * Frontside policy for a derived structural feature. Reads are answered by asking the owner's
 * derived member manager to compute the value, and writes are refused. RetrieveMemberValue goes
 * through GetDerivedValue, which the multilink subclass's list adapter also calls directly on each
 * access.
 */
using System;
using Borland.Delphi;
using Eco.Cache;
using Eco.Framework;
using Eco.ObjectRepresentation;
using Eco.Services;
using Eco.UmlRt;

namespace Eco.Internal {
  /// <summary>
  /// DerivedMemberFrontsidePolicy extends MemberFrontsidePolicy for derived
  /// properties.
  /// </summary>
  [Borland.Delphi.TUnitName("Eco.Internal.FrontsidePolicy")]
  public class DerivedMemberFrontsidePolicy : MemberFrontsidePolicy {
    /// <summary>
    /// Captured once at construction from owner.Owner, so every derived read uses the manager that
    /// was current then.
    /// </summary>
    private IDerivedMemberManager fDerivedMemberManager;
    public DerivedMemberFrontsidePolicy(IStructuralFeature feature, ClassFrontsidePolicy owner) : base(feature, owner) {
      fDerivedMemberManager = owner.Owner.DerivedMemberManager;
    }
    /// <summary>
    /// Any attempt to set a derived member throws InvalidOperationException with the
    /// sMemberIsDerived resource text, whatever CallerStateMachine is.
    /// </summary>
    public override void ApplyMemberValue(Locator locator, object value, bool CallerStateMachine) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sMemberIsDerived"));
    }
    /// <summary>
    /// GetDerivedValue <collab>returns value
  /// (@Proxy(methodCall,
  /// member IDerivedMemberManager.GetMemberValue(IExpression):Object),
  /// "frontside policy delegate")</collab>
    /// </summary>
    /// <collab>Variable acts as parameter</collab>
    /// <param name="locator">the locator for this object</param>
    /// <returns>the derived value</returns>
    public object GetDerivedValue(Locator locator) {
      // Casts the locator to IFeatured and hands the manager the Properties entry for this
      // policy's Feature. A locator that is not IFeatured throws InvalidCastException, and a null
      // locator throws NullReferenceException.
      object result = fDerivedMemberManager.GetMemberValue(((IFeatured)locator).Properties[Feature]);
      return result;
    }
    public override object RetrieveMemberValue(Locator locator) {
      object result = GetDerivedValue(locator);
      return result;
    }
    static DerivedMemberFrontsidePolicy() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Eco.Internal.Units.FrontsidePolicy).TypeHandle);
    }
  } // DerivedMemberFrontsidePolicy
} // Eco.Internal
