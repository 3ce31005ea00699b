/*
 * Installs the standard numeric, char and string conversions into an EcoTypeSystem. Install starts
 * from a small table of direct numeric widenings and completes it to its transitive closure. It
 * then registers a plain converter for every widening and an assign converter for every pair of
 * distinct integer types. Extra pairs cover float and double, char to string, and string to char,
 * the last through CharConverter. ChangeTypeConverter holds a single target type and hands every
 * value to Convert.ChangeType.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Eco.UmlRt;
namespace Eco.Internal {
[TUnitName("Eco.Internal.StdTypeConverters")]
public partial class  StdTypeConverterInstaller
{
/// <summary>
/// Makes the unit's initialization run before this class is first used.
/// </summary>
static StdTypeConverterInstaller()
{
global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.StdTypeConverters).TypeHandle);
}

    /// <summary>
    /// The order here matters. Each value indexes both the widens matrix and the types array in
    /// Install, so both must list the kinds in the same order. The loop bounds there also assume
    /// _single, _double and _decimal are the last three values.
    /// </summary>
    internal enum NumericKind : byte
{
_byte,
_sbyte,
_int16,
_uint16,
_int32,
_uint32,
_int64,
_uint64,
_single,
_double,
_decimal
}
/// <summary>
/// widens[a, b] is true when a converts to b without narrowing. The table has to be fully closed
/// before the install loops read it, because those loops install converters only for entries that
/// are already true.
/// </summary>
public static void Install(global::Eco.UmlRt.Impl.EcoTypeSystem TypeSystem)
{
// AddConverter and AddAssignConverter reach the type system through this holder, which they
// receive by reference.
TypeSystemHolder holder;
holder.TypeSystem = TypeSystem;
StdTypeConverterInstaller.NumericKind third;
StdTypeConverterInstaller.NumericKind second;
StdTypeConverterInstaller.NumericKind first;
int added;
// Every entry starts false, and only the seeds below and the entries the closure adds become true.
bool[,] widens = new bool[11,11];
Type[] types = new Type[]{typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal)};
// These are the direct widenings only. Each seed goes from a lower NumericKind to a higher one,
// and this is why the closure only needs to look at increasing triples.
widens[(int)StdTypeConverterInstaller.NumericKind._byte, (int)StdTypeConverterInstaller.NumericKind._int16] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._byte, (int)StdTypeConverterInstaller.NumericKind._uint16] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._sbyte, (int)StdTypeConverterInstaller.NumericKind._int16] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._uint16, (int)StdTypeConverterInstaller.NumericKind._int32] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._uint16, (int)StdTypeConverterInstaller.NumericKind._uint32] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._int16, (int)StdTypeConverterInstaller.NumericKind._int32] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._uint32, (int)StdTypeConverterInstaller.NumericKind._uint64] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._uint32, (int)StdTypeConverterInstaller.NumericKind._int64] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._int32, (int)StdTypeConverterInstaller.NumericKind._int64] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._uint64, (int)StdTypeConverterInstaller.NumericKind._single] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._int64, (int)StdTypeConverterInstaller.NumericKind._single] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._uint64, (int)StdTypeConverterInstaller.NumericKind._double] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._int64, (int)StdTypeConverterInstaller.NumericKind._double] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._uint64, (int)StdTypeConverterInstaller.NumericKind._decimal] = true;
widens[(int)StdTypeConverterInstaller.NumericKind._int64, (int)StdTypeConverterInstaller.NumericKind._decimal] = true;
// Passes repeat until one adds nothing. Each pass checks every triple first < second < third and
// marks first to third when first widens to second and second widens to third. For example, byte
// to int16 plus int16 to int32 gives byte to int32. Later in the same pass, that entry plus int32
// to int64 gives byte to int64, and from there the chain reaches single, double and decimal.
for (;;) { added = 0;
first = StdTypeConverterInstaller.NumericKind._byte;
// first runs from _byte to _single and second from first + 1 to _double. This leaves third a slot
// above second, up to _decimal, so the two range checks always hold.
do {second = (StdTypeConverterInstaller.NumericKind)((byte)first + 1);
if ((byte)second <= 9) {
do {third = (StdTypeConverterInstaller.NumericKind)((byte)second + 1);
if ((byte)third <= 10) {
do {if (widens[(int)first, (int)second] && widens[(int)second, (int)third] && !widens[(int)first, (int)third]) {
widens[(int)first, (int)third] = true;
added++;
}
third = (StdTypeConverterInstaller.NumericKind)((byte)third + 1);
} while (third != StdTypeConverterInstaller.NumericKind._decimal+1);}
second = (StdTypeConverterInstaller.NumericKind)((byte)second + 1);
} while (second != StdTypeConverterInstaller.NumericKind._decimal);}
first = (StdTypeConverterInstaller.NumericKind)((byte)first + 1);
} while (first != StdTypeConverterInstaller.NumericKind._double);
// A pass with no additions means chaining can no longer produce new entries, so the table is
// complete.
if (added == 0) {
// Scans all 121 entries. The diagonal is never set, because seeds and closure entries always go
// upward, so no type gets a converter to itself.
break; }} first = StdTypeConverterInstaller.NumericKind._byte;
do {second = StdTypeConverterInstaller.NumericKind._byte;
do {if (widens[(int)first, (int)second]) {
AddConverter(ref holder, types[(int)first], types[(int)second]);
}
second = (StdTypeConverterInstaller.NumericKind)((byte)second + 1);
} while (second != StdTypeConverterInstaller.NumericKind._decimal+1);
first = (StdTypeConverterInstaller.NumericKind)((byte)first + 1);
} while (first != StdTypeConverterInstaller.NumericKind._decimal+1);
// Installs assign converters for every ordered pair of distinct kinds from _byte to _uint64,
// including narrowing ones such as int64 to byte. Both loops stop before _single, which gives 8 ×
// 7 = 56 pairs with no floating-point or decimal type involved.
first = StdTypeConverterInstaller.NumericKind._byte;
do {second = StdTypeConverterInstaller.NumericKind._byte;
do {if (first != second) {
AddAssignConverter(ref holder, types[(int)first], types[(int)second]);
}
second = (StdTypeConverterInstaller.NumericKind)((byte)second + 1);
} while (second != StdTypeConverterInstaller.NumericKind._single);
first = (StdTypeConverterInstaller.NumericKind)((byte)first + 1);
} while (first != StdTypeConverterInstaller.NumericKind._single);
// No seed links float and double, so the closure never relates them. This pair is added by hand:
// float to double as a plain converter, and double to float only as an assign converter.
AddConverter(ref holder, typeof(float), typeof(double));
AddAssignConverter(ref holder, typeof(double), typeof(float));
// char to string goes through ChangeType. string to char uses CharConverter, which turns empty or
// non-string input into a space instead of failing.
AddConverter(ref holder, typeof(char), typeof(string));
holder.TypeSystem.InstallAssignConverter(typeof(string), typeof(char), new CharConverter());
}

/// <summary>
/// Each call creates its own ChangeTypeConverter bound to the target type, so no converter instance
/// is shared between two type pairs.
/// </summary>
private static void AddConverter([In] ref TypeSystemHolder holder, Type source, Type target)
{
holder.TypeSystem.InstallConverter(source, target, new ChangeTypeConverter(target));
}

/// <summary>
/// Works like AddConverter but registers the converter through InstallAssignConverter.
/// </summary>
private static void AddAssignConverter([In] ref TypeSystemHolder holder, Type source, Type target)
{
holder.TypeSystem.InstallAssignConverter(source, target, new ChangeTypeConverter(target));
}

/// <summary>
/// These object members forward to TObjectHelper, the static ones through the class reference Self.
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
[TMethod(4u)][return: TAliasType(typeof(ClassHandle))]public static ClassHandle ClassParent(StdTypeConverterInstaller.StdInstallerRef Self)
{
return TObjectHelper.ClassParent(Self);
}
[TMethod(4u)]public static Type ClassInfo(StdTypeConverterInstaller.StdInstallerRef Self)
{
return TObjectHelper.ClassInfo(Self);
}
[TMethod(4u)]public static bool ClassNameIs(StdTypeConverterInstaller.StdInstallerRef Self, [In] string Name)
{
return TObjectHelper.ClassNameIs(Self, Name);
}
[TMethod(4u)]public static string ClassName(StdTypeConverterInstaller.StdInstallerRef Self)
{
return TObjectHelper.ClassName(Self);
}
[TMethod(4u)]public static bool InheritsFrom(StdTypeConverterInstaller.StdInstallerRef Self, ClassHandle AClass)
{
return TObjectHelper.InheritsFrom(Self, AClass);
}
[TMethod(4u)]public static MemberInfo MethodAddress(StdTypeConverterInstaller.StdInstallerRef Self, [In] string AName)
{
return TObjectHelper.MethodAddress(Self, AName);
}
[TMethod(4u)]public static string MethodName(StdTypeConverterInstaller.StdInstallerRef Self, MemberInfo ACode)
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
internal partial class  ChangeTypeConverter : ITypeConverter
{
static ChangeTypeConverter()
{
global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.StdTypeConverters).TypeHandle);
}
/// <summary>
/// The type that every value passed to Convert is changed into. Only the constructor sets it.
/// </summary>
internal Type FTargetType;

public ChangeTypeConverter(Type targetType)
{
 this.FTargetType = targetType; }

/// <summary>
/// The value must implement IConvertible. A value outside the target's range throws
/// OverflowException; for example, an int of 300 sent through the int to byte assign converter
/// fails this way. A null value throws InvalidCastException when the target is a value type.
/// </summary>
public object Convert(object value)
{
object result;
 result = System.Convert.ChangeType(value, FTargetType);
return result;
}

/// <summary>
/// Forwarding members, the same as in the installer.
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
[TMethod(4u)][return: TAliasType(typeof(ClassHandle))]public static ClassHandle ClassParent(ChangeTypeConverter.ChangeConverterRef Self)
{
return TObjectHelper.ClassParent(Self);
}
[TMethod(4u)]public static Type ClassInfo(ChangeTypeConverter.ChangeConverterRef Self)
{
return TObjectHelper.ClassInfo(Self);
}
[TMethod(4u)]public static bool ClassNameIs(ChangeTypeConverter.ChangeConverterRef Self, [In] string Name)
{
return TObjectHelper.ClassNameIs(Self, Name);
}
[TMethod(4u)]public static string ClassName(ChangeTypeConverter.ChangeConverterRef Self)
{
return TObjectHelper.ClassName(Self);
}
[TMethod(4u)]public static bool InheritsFrom(ChangeTypeConverter.ChangeConverterRef Self, ClassHandle AClass)
{
return TObjectHelper.InheritsFrom(Self, AClass);
}
[TMethod(4u)]public static MemberInfo MethodAddress(ChangeTypeConverter.ChangeConverterRef Self, [In] string AName)
{
return TObjectHelper.MethodAddress(Self, AName);
}
[TMethod(4u)]public static string MethodName(ChangeTypeConverter.ChangeConverterRef Self, MemberInfo ACode)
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
internal sealed partial class  CharConverter : ITypeConverter
{
static CharConverter()
{
global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.StdTypeConverters).TypeHandle);
}

/// <summary>
/// Returns the single character of a one-character string. A longer string throws
/// ArgumentException, whose message the helper looks up from RTModelConst. A null, an empty string,
/// or a non-string value (which the as cast turns into null) gives a space.
/// </summary>
public object Convert(object value)
{
char ch;
object result = null;
string text = value as string;
if ((text?.Length ?? 0) == 1) {
ch = (text)[0];
} else {
if ((text?.Length ?? 0) > 1) {
																												throw new ArgumentException(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.RTModelConst), "Eco.Internal.RTModelConst:sStringTooLong"));
}
// Null, empty and non-string input all land here and become a space rather than an error.
ch = ' ';
}
result = ch;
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
[TMethod(4u)][return: TAliasType(typeof(ClassHandle))]public static ClassHandle ClassParent(CharConverter.CharConverterRef Self)
{
return TObjectHelper.ClassParent(Self);
}
[TMethod(4u)]public static Type ClassInfo(CharConverter.CharConverterRef Self)
{
return TObjectHelper.ClassInfo(Self);
}
[TMethod(4u)]public static bool ClassNameIs(CharConverter.CharConverterRef Self, [In] string Name)
{
return TObjectHelper.ClassNameIs(Self, Name);
}
[TMethod(4u)]public static string ClassName(CharConverter.CharConverterRef Self)
{
return TObjectHelper.ClassName(Self);
}
[TMethod(4u)]public static bool InheritsFrom(CharConverter.CharConverterRef Self, ClassHandle AClass)
{
return TObjectHelper.InheritsFrom(Self, AClass);
}
[TMethod(4u)]public static MemberInfo MethodAddress(CharConverter.CharConverterRef Self, [In] string AName)
{
return TObjectHelper.MethodAddress(Self, AName);
}
[TMethod(4u)]public static string MethodName(CharConverter.CharConverterRef Self, MemberInfo ACode)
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
