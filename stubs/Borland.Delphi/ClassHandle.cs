// Stand-in for the Borland.Delphi runtime's class reference (metaclass) base type.
namespace Borland.Delphi
{
    using global::System;

    /// <summary>A class reference: names the class it creates and its parent class reference.</summary>
    public class ClassHandle
    {
        /// <summary>The type handle of the class this reference stands for.</summary>
        protected RuntimeTypeHandle FInstanceTypeHandle;

        /// <summary>The class reference of the parent class.</summary>
        protected ClassHandle FClassParent;

        /// <summary>The class this reference stands for.</summary>
        public Type InstanceType => Type.GetTypeFromHandle(FInstanceTypeHandle);

        /// <summary>The parent class reference.</summary>
        public ClassHandle Parent => FClassParent;

        /// <summary>A class reference for an arbitrary type.</summary>
        public static ClassHandle ForType(Type type)
        {
            if (type == null)
            {
                return null;
            }
            return new ClassHandle { FInstanceTypeHandle = type.TypeHandle };
        }
    }
}

namespace Borland.Delphi
{
    /// <summary>A class reference of any class (the runtime's TClass), passed as Self to class methods.</summary>
    public class ObjectInstance : ClassHandle
    {
    }
}
