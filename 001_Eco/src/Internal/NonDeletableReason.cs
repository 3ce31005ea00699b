using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Eco.ObjectRepresentation;
using Eco.UmlRt;

namespace Eco.Internal {
  /// <summary>
  /// NonDeletableReason describes why an object can not be deleted.
  /// </summary>
  [Borland.Delphi.TUnitName("Eco.Internal.FrontsidePolicy")]
  public partial class NonDeletableReason : INonDeletableReason {
    /// <summary>
    /// Both fields are set only by the constructor and never changed in this class.
    /// </summary>
    internal IObject fObject;
    internal IAssociationEnd fAssociationEnd;
    /// <summary>
    /// Creates a new reason for having Obj being non-deletable
    /// </summary>
    /// <collab>Variable acts as parameter</collab>
    /// <param name="obj">The Object that is non-deletable</param>
    /// <param name="associationEnd">The AssociationEnd for which deletion was not allowed</param>
    public NonDeletableReason(IObject obj, IAssociationEnd associationEnd) {
      // Neither argument is checked. A null obj or associationEnd is stored and later returned as
      // null by the getters.
      fObject = obj;
      fAssociationEnd = associationEnd;
    }
    /// <summary>
    /// The object that truly is non-deletable
    /// </summary>
    /// <returns>IObject</returns>
    public IObject get_Obj() {
      // Returns the stored reference itself, not a copy.
      IObject result = fObject;
      return result;
    }
    /// <summary>
    /// The association end for which the ObjectDeletePolicy yielded {NotAllowed}
    /// </summary>
    /// <returns>IAssociationEnd</returns>
    public IAssociationEnd get_AssociationEnd() {
      // This is the end whose delete policy refused the deletion. It is not necessarily an end of
      // the object returned by get_Obj.
      IAssociationEnd result = fAssociationEnd;
      return result;
    }
    /// <summary>
    /// These members give this class the Delphi TObject surface by delegating to TObjectHelper. The
    /// static ones take a class reference as Self instead of an instance.
    /// </summary>
    public void Free() {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(global::Borland.Delphi.ClassHandle))]
    public global::Borland.Delphi.ClassHandle ClassType() {
      return TObjectHelper.ClassType(this);
    }
    [TMethod(0x4)]
    public static string ClassName(NonDeletableReasonClassRef Self) {
      return TObjectHelper.ClassName(Self);
    }
    [TMethod(0x4)]
    public static bool ClassNameIs(NonDeletableReasonClassRef Self, [In] string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [TMethod(0x4)]
    [return: TAliasType(typeof(global::Borland.Delphi.ClassHandle))]
    public static global::Borland.Delphi.ClassHandle ClassParent(NonDeletableReasonClassRef Self) {
      return TObjectHelper.ClassParent(Self);
    }
    [TMethod(0x4)]
    public static Type ClassInfo(NonDeletableReasonClassRef Self) {
      return TObjectHelper.ClassInfo(Self);
    }
    [TMethod(0x4)]
    public static bool InheritsFrom(NonDeletableReasonClassRef Self, global::Borland.Delphi.ClassHandle AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    [TMethod(0x4)]
    public static System.Reflection.MemberInfo MethodAddress(NonDeletableReasonClassRef Self, [In] string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    [TMethod(0x4)]
    public static string MethodName(NonDeletableReasonClassRef Self, System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }
    public object FieldAddress([In] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Forces the FrontsidePolicy unit's class constructor to run before this type is first used.
    /// </summary>
    static NonDeletableReason() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Eco.Internal.Units.FrontsidePolicy).TypeHandle);
    }
  } // NonDeletableReason
} // Eco.Internal
