namespace Eco.ObjectImplementation
{
    using Eco.ObjectRepresentation;

    /// <summary>How generated model code reads and writes its members through the framework.</summary>
    public interface ILoopBack : IObjectProvider
    {
        /// <summary>The value of the member with a loopback index.</summary>
        object get_MemberByIndex(int index);

        /// <summary>Sets the member with a loopback index.</summary>
        void set_MemberByIndex(int index, object value);
    }

    /// <summary>The framework side of an object, seen by its loopback.</summary>
    public interface IContent
    {
        /// <summary>The value of the member with a loopback index.</summary>
        object get_MemberByIndex(int index);

        /// <summary>Sets the member with a loopback index.</summary>
        void set_MemberByIndex(int index, object value);

        /// <summary>The object.</summary>
        IObject AsIObject();

        /// <summary>Whether the loopback may still be used.</summary>
        void LoopbackValid();
    }
}
