/*
 * Ties a runtime trigger to one method: the constructor stores the method and adds the new trigger
 * to that method's Triggers collection, so building a trigger also registers it. Name and Method
 * are read through the stored method. All other members forward to Borland.Delphi.TObjectHelper,
 * passing either this instance or a MethodTriggerClass argument.
 */
using System;

namespace Eco.Internal
{
	internal sealed partial class MethodTrigger : Eco.UmlRt.IMethodTrigger
	{
		/// <summary>
		/// Assigned only in the constructor. Name and Method both read through it, so they stay in
		/// step with the method rather than holding a copy.
		/// </summary>
		private Eco.UmlRt.IMethod fMethod;
		public string Name
		{
			get
			{
				// The name is read from the method on each access, so a rename of the method shows
				// here too.
				return this.fMethod.Name;
			}
		}
		public Eco.UmlRt.IMethod Method
		{
			get
			{
				return this.fMethod;
			}
		}
		public MethodTrigger(Eco.UmlRt.Impl.Method Method)
		{
			this.fMethod = Method;
			// Registration happens as a side effect of construction, and nothing in this class
			// removes the entry again.
			Method.Triggers.Add(this);
		}
		public void Free()
		{
			// Disposal is left entirely to TObjectHelper.Free with this instance.
			global::Borland.Delphi.TObjectHelper.Free(this);
		}
		[return: global::Borland.Delphi.TAliasTypeAttribute(typeof(global::Borland.Delphi.ClassHandle))]
		public global::Borland.Delphi.ClassHandle ClassType()
		{
			return global::Borland.Delphi.TObjectHelper.ClassType(this);
		}
		/// <summary>
		/// The static helpers below work on a MethodTriggerClass value instead of an instance, and
		/// each hands it unchanged to the TObjectHelper member of the same name.
		/// </summary>
		[global::Borland.Delphi.TMethodAttribute(4)]
		public static string ClassName(MethodTriggerClass Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassName(Self);
		}
		[global::Borland.Delphi.TMethodAttribute(4)]
		public static bool ClassNameIs(MethodTriggerClass Self, [global::System.Runtime.InteropServices.InAttribute()] string Name)
		{
			return global::Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}
		[global::Borland.Delphi.TMethodAttribute(4)]
		[return: global::Borland.Delphi.TAliasTypeAttribute(typeof(global::Borland.Delphi.ClassHandle))]
		public static global::Borland.Delphi.ClassHandle ClassParent(MethodTriggerClass Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassParent(Self);
		}
		[global::Borland.Delphi.TMethodAttribute(4)]
		public static global::System.Type ClassInfo(MethodTriggerClass Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}
		[global::Borland.Delphi.TMethodAttribute(4)]
		public static bool InheritsFrom(MethodTriggerClass Self, global::Borland.Delphi.ClassHandle AClass)
		{
			return global::Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}
		[global::Borland.Delphi.TMethodAttribute(4)]
		public static global::System.Reflection.MemberInfo MethodAddress(MethodTriggerClass Self, [global::System.Runtime.InteropServices.InAttribute()] string AName)
		{
			return global::Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}
		[global::Borland.Delphi.TMethodAttribute(4)]
		public static string MethodName(MethodTriggerClass Self, global::System.Reflection.MemberInfo ACode)
		{
			return global::Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}
		/// <summary>
		/// The instance-level helpers below pass this object itself to TObjectHelper.
		/// </summary>
		public object FieldAddress([global::System.Runtime.InteropServices.InAttribute()] string AName)
		{
			return global::Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			global::Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
