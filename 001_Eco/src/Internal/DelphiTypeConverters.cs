/*
 * Registers conversions between the Delphi simple types ShortString, ByteBool, WordBool and
 * LongBool and their .NET counterparts in an EcoTypeSystem. Install is the entry point. For each
 * of these Delphi types that the type system already lists in SimpleTypes, it installs one
 * converter from the Delphi type and one back to it. The converter bodies shown here take a boxed
 * value and return a boxed value of the other type. Each class first runs the unit's class
 * constructor, and its object-style members forward to TObjectHelper.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Eco.UmlRt;
namespace Eco.Internal {
[TUnitName("Eco.Internal.DelphiTypeConverters")]
public partial class  DelphiTypeConverterInstaller
{
/// <summary>
/// Running the unit's class constructor here makes its initialization happen before any member of
/// this class is used. RunClassConstructor does nothing if that constructor has already run.
/// </summary>
static DelphiTypeConverterInstaller()
{
global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.DelphiTypeConverters).TypeHandle);
}
/// <summary>
/// The presence checks make the registration depend on the type system. A null SimpleTypes entry
/// for a Delphi type skips both directions for that type, and the other types are still handled.
/// </summary>
public static void Install(global::Eco.UmlRt.Impl.EcoTypeSystem TypeSystem)
{
// ShortString to string goes through DelphiPrimitiveConverter. The reverse goes through
// DelphiStringConverter, which works with a 255 limit and a 256-byte buffer.
if ((TypeSystem.SimpleTypes[typeof(ShortString)] != null)) {
TypeSystem.InstallConverter(typeof(ShortString), typeof(string), new DelphiPrimitiveConverter());
TypeSystem.InstallConverter(typeof(string), typeof(ShortString), new DelphiStringConverter());
}
// ByteBoolToBoolConverter maps zero to false and any other value to true.
if ((TypeSystem.SimpleTypes[typeof(ByteBool)] != null)) {
TypeSystem.InstallConverter(typeof(ByteBool), typeof(bool), new ByteBoolToBoolConverter());
TypeSystem.InstallConverter(typeof(bool), typeof(ByteBool), new BoolToByteBoolConverter());
}
// WordBool to bool uses DelphiBooleanConverter, and the bool to WordBool direction has its own
// converter class.
if ((TypeSystem.SimpleTypes[typeof(WordBool)] != null)) {
TypeSystem.InstallConverter(typeof(WordBool), typeof(bool), new DelphiBooleanConverter());
TypeSystem.InstallConverter(typeof(bool), typeof(WordBool), new BoolToWordBoolConverter());
}
// LongBool to bool is registered with DelphiCollectionConverter, and bool to LongBool with
// BoolToLongBoolConverter.
if ((TypeSystem.SimpleTypes[typeof(LongBool)] != null)) {
TypeSystem.InstallConverter(typeof(LongBool), typeof(bool), new DelphiCollectionConverter());
TypeSystem.InstallConverter(typeof(bool), typeof(LongBool), new BoolToLongBoolConverter());
}
}

/// <summary>
/// Free and the members below pass this instance to TObjectHelper. The static ones receive the
/// class reference as Self instead of an instance and forward it the same way.
/// </summary>
public void Free()
{
 TObjectHelper.Free(this);
 }
[return: TAliasType(typeof(ClassHandle))]
public ClassHandle ClassType()
{
return TObjectHelper.ClassType(this);
}
[TMethod(4u)][return: TAliasType(typeof(ClassHandle))]public static ClassHandle ClassParent(DelphiTypeConverterInstaller.DelphiInstallerRef Self)
{
return TObjectHelper.ClassParent(Self);
}
[TMethod(4u)]public static Type ClassInfo(DelphiTypeConverterInstaller.DelphiInstallerRef Self)
{
return TObjectHelper.ClassInfo(Self);
}
[TMethod(4u)]public static bool ClassNameIs(DelphiTypeConverterInstaller.DelphiInstallerRef Self, [In] string Name)
{
return TObjectHelper.ClassNameIs(Self, Name);
}
[TMethod(4u)]public static string ClassName(DelphiTypeConverterInstaller.DelphiInstallerRef Self)
{
return TObjectHelper.ClassName(Self);
}
[TMethod(4u)]public static bool InheritsFrom(DelphiTypeConverterInstaller.DelphiInstallerRef Self, ClassHandle AClass)
{
return TObjectHelper.InheritsFrom(Self, AClass);
}
[TMethod(4u)]public static MemberInfo MethodAddress(DelphiTypeConverterInstaller.DelphiInstallerRef Self, [In] string AName)
{
return TObjectHelper.MethodAddress(Self, AName);
}
[TMethod(4u)]public static string MethodName(DelphiTypeConverterInstaller.DelphiInstallerRef Self, MemberInfo ACode)
{
return TObjectHelper.MethodName(Self, ACode);
}
public object FieldAddress([In] string AName)
{
return TObjectHelper.FieldAddress(this, AName);
}
public void Dispatch(ref object Message)
{
TObjectHelper.Dispatch(this, ref Message);
}

}
internal sealed partial class  DelphiPrimitiveConverter : ITypeConverter
{
/// <summary>
/// Runs the same unit initialization as the installer, so the converter is ready even if it is
/// created before the installer class is touched.
/// </summary>
static DelphiPrimitiveConverter()
{
global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.DelphiTypeConverters).TypeHandle);
}

/// <summary>
/// These object members forward to TObjectHelper exactly as the installer's do.
/// </summary>
public void Free()
{
 TObjectHelper.Free(this);
 }
[return: TAliasType(typeof(ClassHandle))]
public ClassHandle ClassType()
{
return TObjectHelper.ClassType(this);
}
[TMethod(4u)][return: TAliasType(typeof(ClassHandle))]public static ClassHandle ClassParent(DelphiPrimitiveConverter.DelphiPrimitiveConverterFactory Self)
{
return TObjectHelper.ClassParent(Self);
}
[TMethod(4u)]public static Type ClassInfo(DelphiPrimitiveConverter.DelphiPrimitiveConverterFactory Self)
{
return TObjectHelper.ClassInfo(Self);
}
[TMethod(4u)]public static bool ClassNameIs(DelphiPrimitiveConverter.DelphiPrimitiveConverterFactory Self, [In] string Name)
{
return TObjectHelper.ClassNameIs(Self, Name);
}
[TMethod(4u)]public static string ClassName(DelphiPrimitiveConverter.DelphiPrimitiveConverterFactory Self)
{
return TObjectHelper.ClassName(Self);
}
[TMethod(4u)]public static bool InheritsFrom(DelphiPrimitiveConverter.DelphiPrimitiveConverterFactory Self, ClassHandle AClass)
{
return TObjectHelper.InheritsFrom(Self, AClass);
}
[TMethod(4u)]public static MemberInfo MethodAddress(DelphiPrimitiveConverter.DelphiPrimitiveConverterFactory Self, [In] string AName)
{
return TObjectHelper.MethodAddress(Self, AName);
}
[TMethod(4u)]public static string MethodName(DelphiPrimitiveConverter.DelphiPrimitiveConverterFactory Self, MemberInfo ACode)
{
return TObjectHelper.MethodName(Self, ACode);
}
public object FieldAddress([In] string AName)
{
return TObjectHelper.FieldAddress(this, AName);
}
public void Dispatch(ref object Message)
{
TObjectHelper.Dispatch(this, ref Message);
}

}
internal sealed partial class  DelphiStringConverter : ITypeConverter
{
/// <summary>
/// Same unit initialization as the other classes in this unit.
/// </summary>
static DelphiStringConverter()
{
global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.DelphiTypeConverters).TypeHandle);
}

/// <summary>
/// Builds a ShortString from the input. Data gets a fresh 256-byte array, and a separate 256-byte
/// buffer is filled first. The first helper receives the buffer, the limit 255 and the input as a
/// string, which is null when value is not a string. The second helper then receives a reference to
/// the struct's Data field together with that buffer.
/// </summary>
public object Convert(object value)
{
object result = null;
ShortString shortString;
shortString.Data = new byte[256];
// Because this is a ref local, an array the helper assigns lands in shortString.Data itself and
// not in a copy of the field.
ref byte[] data = ref (shortString).Data;
byte[] buffer = new byte[256];
global::Borland.Delphi.Units.System.__nf957b88e6f47dace8bdf982e(ref buffer, 255, value as string);
global::Borland.Delphi.Units.System.__n09688b0716ad84475c4fbc4d(ref data, buffer);
// Boxing copies the struct as it is at this point, so it has to come after both helpers have
// written to it.
result = shortString;
return result;
}

public void Free()
{
 TObjectHelper.Free(this);
 }
[return: TAliasType(typeof(ClassHandle))]
public ClassHandle ClassType()
{
return TObjectHelper.ClassType(this);
}
[TMethod(4u)][return: TAliasType(typeof(ClassHandle))]public static ClassHandle ClassParent(DelphiStringConverter.DelphiStringConverterFactory Self)
{
return TObjectHelper.ClassParent(Self);
}
[TMethod(4u)]public static Type ClassInfo(DelphiStringConverter.DelphiStringConverterFactory Self)
{
return TObjectHelper.ClassInfo(Self);
}
[TMethod(4u)]public static bool ClassNameIs(DelphiStringConverter.DelphiStringConverterFactory Self, [In] string Name)
{
return TObjectHelper.ClassNameIs(Self, Name);
}
[TMethod(4u)]public static string ClassName(DelphiStringConverter.DelphiStringConverterFactory Self)
{
return TObjectHelper.ClassName(Self);
}
[TMethod(4u)]public static bool InheritsFrom(DelphiStringConverter.DelphiStringConverterFactory Self, ClassHandle AClass)
{
return TObjectHelper.InheritsFrom(Self, AClass);
}
[TMethod(4u)]public static MemberInfo MethodAddress(DelphiStringConverter.DelphiStringConverterFactory Self, [In] string AName)
{
return TObjectHelper.MethodAddress(Self, AName);
}
[TMethod(4u)]public static string MethodName(DelphiStringConverter.DelphiStringConverterFactory Self, MemberInfo ACode)
{
return TObjectHelper.MethodName(Self, ACode);
}
public object FieldAddress([In] string AName)
{
return TObjectHelper.FieldAddress(this, AName);
}
public void Dispatch(ref object Message)
{
TObjectHelper.Dispatch(this, ref Message);
}

}
internal sealed partial class  ByteBoolToBoolConverter : ITypeConverter
{
static ByteBoolToBoolConverter()
{
global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.DelphiTypeConverters).TypeHandle);
}

/// <summary>
/// Unboxes value as ByteBool, so a null or a boxed value of another type throws instead of
/// converting. The value is read as sbyte and compared with zero: 0 gives false, and anything else,
/// such as 1 or -1, gives true.
/// </summary>
public object Convert(object value)
{
bool flag;
object result;
flag = ((sbyte)(ByteBool)(value) != 0);
result = flag;
return result;
}

/// <summary>
/// These forward to TObjectHelper like the other converters' members.
/// </summary>
public void Free()
{
 TObjectHelper.Free(this);
 }
[return: TAliasType(typeof(ClassHandle))]
public ClassHandle ClassType()
{
return TObjectHelper.ClassType(this);
}
[TMethod(4u)][return: TAliasType(typeof(ClassHandle))]public static ClassHandle ClassParent(ByteBoolToBoolConverter.ByteBoolConverterRef Self)
{
return TObjectHelper.ClassParent(Self);
}
[TMethod(4u)]public static Type ClassInfo(ByteBoolToBoolConverter.ByteBoolConverterRef Self)
{
return TObjectHelper.ClassInfo(Self);
}
[TMethod(4u)]public static bool ClassNameIs(ByteBoolToBoolConverter.ByteBoolConverterRef Self, [In] string Name)
{
return TObjectHelper.ClassNameIs(Self, Name);
}
[TMethod(4u)]public static string ClassName(ByteBoolToBoolConverter.ByteBoolConverterRef Self)
{
return TObjectHelper.ClassName(Self);
}
[TMethod(4u)]public static bool InheritsFrom(ByteBoolToBoolConverter.ByteBoolConverterRef Self, ClassHandle AClass)
{
return TObjectHelper.InheritsFrom(Self, AClass);
}
[TMethod(4u)]public static MemberInfo MethodAddress(ByteBoolToBoolConverter.ByteBoolConverterRef Self, [In] string AName)
{
return TObjectHelper.MethodAddress(Self, AName);
}
[TMethod(4u)]public static string MethodName(ByteBoolToBoolConverter.ByteBoolConverterRef Self, MemberInfo ACode)
{
return TObjectHelper.MethodName(Self, ACode);
}
public object FieldAddress([In] string AName)
{
return TObjectHelper.FieldAddress(this, AName);
}
public void Dispatch(ref object Message)
{
TObjectHelper.Dispatch(this, ref Message);
}

}
}
