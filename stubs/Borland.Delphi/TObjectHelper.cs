// Stand-in for the Borland.Delphi runtime's TObject helper: the TObject members (Free, ClassName,
// InheritsFrom, ...) for any .NET object or class reference.
namespace Borland.Delphi
{
    using global::System;
    using global::System.Reflection;

    /// <summary>TObject members for .NET objects and class references.</summary>
    public static class TObjectHelper
    {
        private const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>Disposes the object if it is disposable; a null object is ignored.</summary>
        public static void Free(object obj)
        {
            (obj as IDisposable)?.Dispose();
        }

        /// <summary>The class reference of an object.</summary>
        public static ClassHandle ClassType(object obj)
        {
            return obj == null ? null : ClassHandle.ForType(obj.GetType());
        }

        /// <summary>The name of the class.</summary>
        public static string ClassName(ClassHandle self)
        {
            return self?.InstanceType.Name;
        }

        /// <summary>Whether the class has the given name, ignoring case.</summary>
        public static bool ClassNameIs(ClassHandle self, string name)
        {
            return string.Equals(ClassName(self), name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The parent class reference.</summary>
        public static ClassHandle ClassParent(ClassHandle self)
        {
            if (self == null)
            {
                return null;
            }
            return self.Parent ?? ClassHandle.ForType(self.InstanceType.BaseType);
        }

        /// <summary>The type information of the class.</summary>
        public static Type ClassInfo(ClassHandle self)
        {
            return self?.InstanceType;
        }

        /// <summary>Whether the class is, or derives from, the given class.</summary>
        public static bool InheritsFrom(ClassHandle self, ClassHandle aClass)
        {
            return self != null && aClass != null && aClass.InstanceType.IsAssignableFrom(self.InstanceType);
        }

        /// <summary>The first method of the class with the given name, or null.</summary>
        public static MemberInfo MethodAddress(ClassHandle self, string name)
        {
            if (self == null)
            {
                return null;
            }
            foreach (MethodInfo method in self.InstanceType.GetMethods(AllMembers))
            {
                if (string.Equals(method.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>The name of a method of the class.</summary>
        public static string MethodName(ClassHandle self, MemberInfo code)
        {
            return code?.Name;
        }

        /// <summary>The field of the object with the given name, or null.</summary>
        public static object FieldAddress(object obj, string name)
        {
            return obj?.GetType().GetField(name, AllMembers | BindingFlags.IgnoreCase);
        }

        /// <summary>Message dispatch: objects here handle no messages, so nothing happens.</summary>
        public static void Dispatch(object obj, ref object message)
        {
        }
    }
}
