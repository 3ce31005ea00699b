/*
 * Defines three small record classes that group association data read by BoldReflectionReader. The
 * first pairs a named association with one normal association end and an index. The second pairs a
 * named association with its association class. The third holds the referenced type, attribute
 * cracker and association of a non-navigable end. Each class exposes its fields publicly and
 * carries the same Delphi-style object members, all of which forward to TObjectHelper with either
 * the instance or a factory-typed Self. The static constructors make sure BoldReflectionReader's
 * own type initializer has run before any of these classes is used.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Eco.UmlRt;
using Eco.UmlRt.Impl;
using Eco.Internal;
using Eco.Internal.Units;
using Borland.Delphi;

namespace Eco.Internal
{
	[TUnitName("Eco.Internal.BoldReflectionReader")]
	public partial class AssociationLink
	{
		/// <summary>
		/// Association name this link belongs to; stored as given, with no null check.
		/// </summary>
		public string Association;

		public AssociationEndNormal AssociationEnd;

		/// <summary>
		/// Position value carried alongside the end; the constructor copies it without a range
		/// check, so any int, including a negative one, is kept.
		/// </summary>
		public int Index;

		/// <summary>
		/// Assigns all three fields straight from the arguments; the first two parameter names
		/// shadow the fields, hence the this. qualifiers.
		/// </summary>
		public AssociationLink(string Association, AssociationEndNormal AssociationEnd, int index)
		{
			this.Association = Association;
			this.AssociationEnd = AssociationEnd;
			Index = index;
		}

		
		/// <summary>
		/// Forwards to TObjectHelper.Free with this instance; the class has no cleanup of its own.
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

		/// <summary>
		/// The class-level members below take a factory-typed Self rather than an AssociationLink
		/// and pass it unchanged to the matching TObjectHelper call, so their results describe
		/// whatever object is passed in.
		/// </summary>
		[TMethod(4u)]
		public static string ClassName(AssociationLinkFactory Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(AssociationLinkFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(AssociationLinkFactory Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(AssociationLinkFactory Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(AssociationLinkFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(AssociationLinkFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(AssociationLinkFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		/// <summary>
		/// Field lookup by name is delegated to TObjectHelper against this instance.
		/// </summary>
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		
		/// <summary>
		/// Message is passed by reference so TObjectHelper.Dispatch can replace it for the caller.
		/// </summary>
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Runs BoldReflectionReader's type initializer before any AssociationLink member executes;
		/// RunClassConstructor does nothing if that initializer has already run.
		/// </summary>
		static AssociationLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(BoldReflectionReader).TypeHandle);
		}
	}

	[TUnitName("Eco.Internal.BoldReflectionReader")]
	public partial class AssociationClassLink
	{
		public string Association;

		/// <summary>
		/// Association class linked to the association name; the same forwarding object members as
		/// in AssociationLink follow.
		/// </summary>
		public UmlClass Class_;

		/// <summary>
		/// Copies both arguments into the public fields without validating them.
		/// </summary>
		public AssociationClassLink(string Association, UmlClass Class_)
		{
			this.Association = Association;
			this.Class_ = Class_;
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

		[TMethod(4u)]
		public static string ClassName(AssociationClassLinkFactory Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(AssociationClassLinkFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(AssociationClassLinkFactory Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(AssociationClassLinkFactory Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(AssociationClassLinkFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(AssociationClassLinkFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(AssociationClassLinkFactory Self, MemberInfo ACode)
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

		/// <summary>
		/// Same ordering guarantee as AssociationLink: BoldReflectionReader is initialized before
		/// this class.
		/// </summary>
		static AssociationClassLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(BoldReflectionReader).TypeHandle);
		}
	}

	[TUnitName("Eco.Internal.BoldReflectionReader")]
	public partial class NonNavigableAssociationEndData
	{
		public Type ReferencedType;

		/// <summary>
		/// Custom attributes of the end, held as a CustomAttributeCracker for later reading.
		/// </summary>
		public CustomAttributeCracker EndAttributes;

		public UmlAssociation Association;

		/// <summary>
		/// Captures the three values as given; apart from the forwarding members, the instance only
		/// groups them.
		/// </summary>
		public NonNavigableAssociationEndData(Type ReferencedType, CustomAttributeCracker EndAttributes, UmlAssociation Association)
		{
			this.ReferencedType = ReferencedType;
			this.EndAttributes = EndAttributes;
			this.Association = Association;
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

		[TMethod(4u)]
		public static string ClassName(NonNavigableAssociationEndDataFactory Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(NonNavigableAssociationEndDataFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(NonNavigableAssociationEndDataFactory Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(NonNavigableAssociationEndDataFactory Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(NonNavigableAssociationEndDataFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(NonNavigableAssociationEndDataFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(NonNavigableAssociationEndDataFactory Self, MemberInfo ACode)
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

		/// <summary>
		/// Triggers BoldReflectionReader's type initializer, as the two classes above do.
		/// </summary>
		static NonNavigableAssociationEndData()
		{
			RuntimeHelpers.RunClassConstructor(typeof(BoldReflectionReader).TypeHandle);
		}
	}
}
