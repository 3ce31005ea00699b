/*
 * Adapts an IContent to the ILoopBack and IObjectProvider interfaces. It forwards indexed member
 * reads and writes, and AsIObject, to the wrapped content, and keeps no state beyond that
 * reference. The remaining instance and static members forward to TObjectHelper. The static
 * constructor makes the FrontsidePolicy unit's class constructor run first.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Eco.ObjectImplementation;
using Eco.ObjectRepresentation;

namespace Eco.Internal {
  internal partial class ContentLoopBack : ILoopBack, IObjectProvider {
    /// <summary>
    /// Set once by the constructor and read by every forwarding member; if it is null, each of
    /// those calls throws NullReferenceException.
    /// </summary>
    private IContent fContent;
    public ContentLoopBack(IContent content) {
      fContent = content;
    }
    /// <summary>
    /// Returns whatever the content holds at this index; range checking and the meaning of the
    /// index are left to IContent.
    /// </summary>
    public object get_MemberByIndex(int index) {
      object result = this.fContent.get_MemberByIndex(index);
      return result;
    }
    /// <summary>
    /// Writes straight through to the content with no validation or notification added here.
    /// </summary>
    public void set_MemberByIndex(int index, object value) {
      this.fContent.set_MemberByIndex(index, value);
    }
    /// <summary>
    /// GetLocatorFromFrontendObject in FrontsideUtils reaches this through IObjectProvider and
    /// casts the result to DefaultFrontsideLocator, so that caller throws InvalidCastException if
    /// the content answers with any other IObject.
    /// </summary>
    public IObject AsIObject() {
      IObject result = this.fContent.AsIObject();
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
    public static string ClassName(ContentClassRef Self) {
      return TObjectHelper.ClassName(Self);
    }
    [TMethod(0x4)]
    public static bool ClassNameIs(ContentClassRef Self, [In] string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [TMethod(0x4)]
    [return: TAliasType(typeof(global::Borland.Delphi.ClassHandle))]
    public static global::Borland.Delphi.ClassHandle ClassParent(ContentClassRef Self) {
      return TObjectHelper.ClassParent(Self);
    }
    [TMethod(0x4)]
    public static Type ClassInfo(ContentClassRef Self) {
      return TObjectHelper.ClassInfo(Self);
    }
    [TMethod(0x4)]
    public static bool InheritsFrom(ContentClassRef Self, global::Borland.Delphi.ClassHandle AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    [TMethod(0x4)]
    public static System.Reflection.MemberInfo MethodAddress(ContentClassRef Self, [In] string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    [TMethod(0x4)]
    public static string MethodName(ContentClassRef Self, System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }
    public object FieldAddress([In] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Forces the FrontsidePolicy unit's static constructor to run before this type is first used;
    /// RunClassConstructor does nothing if that constructor has already run.
    /// </summary>
    static ContentLoopBack() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Eco.Internal.Units.FrontsidePolicy).TypeHandle);
    }
  } // ContentLoopBack
} // Eco.Internal
