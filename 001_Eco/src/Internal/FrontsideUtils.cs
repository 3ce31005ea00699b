/*
 * Static helpers for frontside code. One checks that two locators share the same frontside policy
 * before an operation that spans both objects. Another recovers a DefaultFrontsideLocator from an
 * object implementing ILoopBack. The remaining members forward to TObjectHelper, and the static
 * constructor makes the FrontsidePolicy unit's class constructor run first.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Eco.Cache;
using Eco.ObjectImplementation;
using Eco.ObjectRepresentation;

namespace Eco.Internal {
  [Borland.Delphi.TUnitName("Eco.Internal.FrontsidePolicy")]
  public partial class FrontsideUtils {
    public FrontsideUtils() {
    }
    /// <summary>
    /// EnsureSameEcoSpace makes sure that some method calls are not done
    /// across eco spaces
    /// </summary>
    /// <collab>Variable acts as parameter</collab>
    /// <param name="locator1">locator to first object</param>
    /// <param name="locator2">locator to second object</param>
    public static void EnsureSameEcoSpace(Locator locator1, Locator locator2) {
      // If either locator is null the check passes silently; only two non-null locators are
      // compared.
      if (locator1 != null && locator2 != null) {
        DefaultFrontsideLocator dfLocator1 = locator1 as DefaultFrontsideLocator;
        DefaultFrontsideLocator dfLocator2 = locator2 as DefaultFrontsideLocator;
        // Both locators must be DefaultFrontsideLocator instances whose FrontsidePolicy values are
        // equal by object.Equals. A DefaultFrontsideLocator paired with some other Locator
        // subclass always throws ArgumentException here.
        if (dfLocator1 == null || dfLocator2 == null || !(object.Equals(dfLocator1.FrontsidePolicy, dfLocator2.FrontsidePolicy))) {
          throw new ArgumentException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sObjectsBelongToDifferentEcoSpace"));
        }
      }
    }
    /// <summary>
    /// GetLocatorFromFrontendObject returns the locator from obj. Obj must be
    /// a frontside class.
    /// </summary>
    /// <collab>Variable acts as parameter</collab>
    /// <param name="obj">a object</param>
    /// <returns>DefaultFrontsideLocator</returns>
    public static DefaultFrontsideLocator GetLocatorFromFrontendObject(object obj) {
      // The direct cast throws InvalidCastException for a non-null obj that does not implement
      // ILoopBack; a null obj passes through and yields a null result.
      ILoopBack obj_ = (ILoopBack)obj;
      DefaultFrontsideLocator result;
      if (obj_ != null) {
        // Goes through IObjectProvider, so obj must implement that interface too, as
        // ContentLoopBack does. The returned IObject must be a DefaultFrontsideLocator, or the
        // cast throws.
        result = (DefaultFrontsideLocator)((IObjectProvider)obj_).AsIObject();
      } else {
        result = null;
      }
      return result;
    }
    public void Free() {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(global::Borland.Delphi.ClassHandle))]
    public global::Borland.Delphi.ClassHandle ClassType() {
      return TObjectHelper.ClassType(this);
    }
    [TMethod(0x4)]
    public static string ClassName(FrontsideUtilsClassRef Self) {
      return TObjectHelper.ClassName(Self);
    }
    [TMethod(0x4)]
    public static bool ClassNameIs(FrontsideUtilsClassRef Self, [In] string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [TMethod(0x4)]
    [return: TAliasType(typeof(global::Borland.Delphi.ClassHandle))]
    public static global::Borland.Delphi.ClassHandle ClassParent(FrontsideUtilsClassRef Self) {
      return TObjectHelper.ClassParent(Self);
    }
    [TMethod(0x4)]
    public static Type ClassInfo(FrontsideUtilsClassRef Self) {
      return TObjectHelper.ClassInfo(Self);
    }
    [TMethod(0x4)]
    public static bool InheritsFrom(FrontsideUtilsClassRef Self, global::Borland.Delphi.ClassHandle AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    [TMethod(0x4)]
    public static System.Reflection.MemberInfo MethodAddress(FrontsideUtilsClassRef Self, [In] string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    [TMethod(0x4)]
    public static string MethodName(FrontsideUtilsClassRef Self, System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }
    public object FieldAddress([In] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Forces the FrontsidePolicy unit's static constructor to run before any helper here is used.
    /// </summary>
    static FrontsideUtils() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Eco.Internal.Units.FrontsidePolicy).TypeHandle);
    }
  } // FrontsideUtils
} // Eco.Internal
