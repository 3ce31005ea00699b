/*
 * Pairs each OCL operation class with a nested factory: the factory records the operation's
 * runtime type handle and builds a fresh operation object on request through CreateInstance. Every
 * operation except UnkeyedOperation is tagged with a help attribute naming a resource key under
 * Eco.Internal.BoldOclConst. When a factory type is first used, its static constructor creates one
 * factory object, stores it in a field, and then forces the operation's own class constructor to
 * run, so both types are initialized together. All nineteen pairs have the same shape and differ
 * only in the operation type and in the field that receives the factory.
 */
namespace Eco.Internal {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Eco.Internal;
    
[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpcollect")]
internal partial class CollectOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class CollectOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Links this factory to CollectOperation by storing that type's handle in the inherited
      /// FInstanceTypeHandle, so code holding only the factory can tell which operation type it
      /// produces.
      /// </summary>
      public CollectOperationFactory()  {
        // The handle comes from typeof on the enclosing class, so the compiler checks the link
        // between factory and operation.
        FInstanceTypeHandle = typeof(CollectOperation).TypeHandle;
      }
            /// <summary>
            /// Runs at most once per application domain, before the factory type is first used, and
            /// is where the single shared factory object comes from.
            /// </summary>
            static CollectOperationFactory() {
      // Creating the factory here also runs the instance constructor above, so the stored factory
      // already carries CollectOperation's type handle.
      @zl = new CollectOperation.CollectOperationFactory();
        // Makes CollectOperation's static initialization happen now rather than on its first use;
        // if it has already run, the call has no further effect. The field is assigned first, so
        // zl already holds the factory at that point.
        RuntimeHelpers.RunClassConstructor(typeof(CollectOperation).TypeHandle);
            }
      /// <summary>
      /// Each call builds a separate CollectOperation through its parameterless constructor and
      /// returns it typed as object, so callers must cast it to the operation type.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new CollectOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpconcat")]
internal partial class ConcatOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class ConcatOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Same shape as the Collect factory; the handle stored here is ConcatOperation's, and that
      /// handle is what sets this factory apart from its siblings.
      /// </summary>
      public ConcatOperationFactory()  {
        FInstanceTypeHandle = typeof(ConcatOperation).TypeHandle;
      }
            static ConcatOperationFactory() {
      // The new factory goes into zm; each factory in this namespace writes a different field, so
      // no pair overwrites another's.
      @zm = new ConcatOperation.ConcatOperationFactory();
        // Touching the factory type is enough to get both the factory and ConcatOperation
        // initialized, because this call pulls in the operation's class constructor.
        RuntimeHelpers.RunClassConstructor(typeof(ConcatOperation).TypeHandle);
            }
      /// <summary>
      /// Results are not cached: two calls give two distinct ConcatOperation objects.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new ConcatOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpCount")]
internal partial class CountOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class CountOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Runs once from the static constructor below, and again for any further factory created
      /// with new; each such instance gets CountOperation's handle.
      /// </summary>
      public CountOperationFactory()  {
        FInstanceTypeHandle = typeof(CountOperation).TypeHandle;
      }
            static CountOperationFactory() {
      // Order matters: zn is assigned before CountOperation's class constructor is forced, so that
      // constructor runs with the field already set.
      @zn = new CountOperation.CountOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(CountOperation).TypeHandle);
            }
      /// <summary>
      /// new never yields null, so callers need no null check; an exception thrown by
      /// CountOperation's constructor reaches the caller unchanged.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new CountOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpEmptyList")]
internal partial class EmptyListOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class EmptyListOperationFactory : Borland.Delphi.ClassHandle {
            
      public EmptyListOperationFactory()  {
        // Binds the factory to EmptyListOperation through its type handle.
        FInstanceTypeHandle = typeof(EmptyListOperation).TypeHandle;
      }
            static EmptyListOperationFactory() {
      @zo = new EmptyListOperation.EmptyListOperationFactory();
        // If EmptyListOperation's class constructor throws, RunClassConstructor surfaces a
        // TypeInitializationException, which in turn makes this factory's own static
        // initialization fail.
        RuntimeHelpers.RunClassConstructor(typeof(EmptyListOperation).TypeHandle);
            }
      /// <summary>
      /// Produces a new EmptyListOperation per call.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new EmptyListOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpexcluding")]
internal partial class ExcludingOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class ExcludingOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Stores ExcludingOperation's handle for code that inspects the factory rather than its
      /// products.
      /// </summary>
      public ExcludingOperationFactory()  {
        FInstanceTypeHandle = typeof(ExcludingOperation).TypeHandle;
      }
            static ExcludingOperationFactory() {
      // Forces ExcludingOperation's static initialization once the factory is in zp.
      @zp = new ExcludingOperation.ExcludingOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(ExcludingOperation).TypeHandle);
            }
      /// <summary>
      /// Returns a fresh ExcludingOperation each time; callers own the returned object.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new ExcludingOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpExisting")]
internal partial class ExistingOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class ExistingOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Binds this factory to ExistingOperation.
      /// </summary>
      public ExistingOperationFactory()  {
        FInstanceTypeHandle = typeof(ExistingOperation).TypeHandle;
      }
            static ExistingOperationFactory() {
      // Runs ExistingOperation's class constructor after zq is set.
      @zq = new ExistingOperation.ExistingOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(ExistingOperation).TypeHandle);
            }
      /// <summary>
      /// One new ExistingOperation per call.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new ExistingOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpExternalId")]
internal partial class ExternalIdOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class ExternalIdOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records ExternalIdOperation's type handle.
      /// </summary>
      public ExternalIdOperationFactory()  {
        FInstanceTypeHandle = typeof(ExternalIdOperation).TypeHandle;
      }
            static ExternalIdOperationFactory() {
      // Initializes ExternalIdOperation after zr holds the factory.
      @zr = new ExternalIdOperation.ExternalIdOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(ExternalIdOperation).TypeHandle);
            }
      /// <summary>
      /// Builds a new ExternalIdOperation each call.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new ExternalIdOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpObjectFromExternalId")]
internal partial class ObjectFromExternalIdOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class ObjectFromExternalIdOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records ObjectFromExternalIdOperation's handle, keeping it distinct from the
      /// ExternalIdOperation factory above.
      /// </summary>
      public ObjectFromExternalIdOperationFactory()  {
        FInstanceTypeHandle = typeof(ObjectFromExternalIdOperation).TypeHandle;
      }
            static ObjectFromExternalIdOperationFactory() {
      // The factory for ObjectFromExternalIdOperation is kept in zs.
      @zs = new ObjectFromExternalIdOperation.ObjectFromExternalIdOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(ObjectFromExternalIdOperation).TypeHandle);
            }
      public virtual System.Object CreateInstance()    {
        
        return new ObjectFromExternalIdOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpFilterOnType")]
internal partial class FilterOnTypeOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class FilterOnTypeOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records FilterOnTypeOperation's type handle.
      /// </summary>
      public FilterOnTypeOperationFactory()  {
        FInstanceTypeHandle = typeof(FilterOnTypeOperation).TypeHandle;
      }
            static FilterOnTypeOperationFactory() {
      // zt receives this factory before FilterOnTypeOperation is initialized.
      @zt = new FilterOnTypeOperation.FilterOnTypeOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(FilterOnTypeOperation).TypeHandle);
            }
      public virtual System.Object CreateInstance()    {
        
        return new FilterOnTypeOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpfirst")]
internal partial class FirstOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class FirstOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records FirstOperation's type handle.
      /// </summary>
      public FirstOperationFactory()  {
        FInstanceTypeHandle = typeof(FirstOperation).TypeHandle;
      }
            static FirstOperationFactory() {
      // Stores the factory in zu, then initializes FirstOperation.
      @zu = new FirstOperation.FirstOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(FirstOperation).TypeHandle);
            }
      /// <summary>
      /// Returns a new FirstOperation typed as object.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new FirstOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpFormatDateTime")]
internal partial class FormatDateTimeOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class FormatDateTimeOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records FormatDateTimeOperation's handle.
      /// </summary>
      public FormatDateTimeOperationFactory()  {
        FInstanceTypeHandle = typeof(FormatDateTimeOperation).TypeHandle;
      }
            static FormatDateTimeOperationFactory() {
      // The factory is kept in zv.
      @zv = new FormatDateTimeOperation.FormatDateTimeOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(FormatDateTimeOperation).TypeHandle);
            }
      public virtual System.Object CreateInstance()    {
        
        return new FormatDateTimeOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpFormat")]
internal partial class FormatOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class FormatOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records FormatOperation's handle; this factory and the FormatDateTime one produce
      /// different types.
      /// </summary>
      public FormatOperationFactory()  {
        FInstanceTypeHandle = typeof(FormatOperation).TypeHandle;
      }
            static FormatOperationFactory() {
      // Stores the factory in zw before forcing FormatOperation's class constructor.
      @zw = new FormatOperation.FormatOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(FormatOperation).TypeHandle);
            }
      /// <summary>
      /// Each call gives a new FormatOperation.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new FormatOperation();
        }
    }
}

internal partial class UnkeyedOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class UnkeyedOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// UnkeyedOperation is the one operation here with no help attribute; its factory is built
      /// the same way as the others.
      /// </summary>
      public UnkeyedOperationFactory()  {
        FInstanceTypeHandle = typeof(UnkeyedOperation).TypeHandle;
      }
            static UnkeyedOperationFactory() {
      // The factory is kept in zx, and UnkeyedOperation is initialized right after.
      @zx = new UnkeyedOperation.UnkeyedOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(UnkeyedOperation).TypeHandle);
            }
      /// <summary>
      /// Returns a new UnkeyedOperation each call.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new UnkeyedOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpIncludesAll")]
internal partial class IncludesAllOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class IncludesAllOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records IncludesAllOperation's handle.
      /// </summary>
      public IncludesAllOperationFactory()  {
        FInstanceTypeHandle = typeof(IncludesAllOperation).TypeHandle;
      }
            static IncludesAllOperationFactory() {
      // zy receives this factory.
      @zy = new IncludesAllOperation.IncludesAllOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(IncludesAllOperation).TypeHandle);
            }
      public virtual System.Object CreateInstance()    {
        
        return new IncludesAllOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpIncluding")]
internal partial class IncludingOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class IncludingOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records IncludingOperation's handle.
      /// </summary>
      public IncludingOperationFactory()  {
        FInstanceTypeHandle = typeof(IncludingOperation).TypeHandle;
      }
            static IncludingOperationFactory() {
      // zz receives this factory; the next pair's field name continues at aaa.
      @zz = new IncludingOperation.IncludingOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(IncludingOperation).TypeHandle);
            }
      public virtual System.Object CreateInstance()    {
        
        return new IncludingOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpindexOf")]
internal partial class IndexOfOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class IndexOfOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records IndexOfOperation's handle.
      /// </summary>
      public IndexOfOperationFactory()  {
        FInstanceTypeHandle = typeof(IndexOfOperation).TypeHandle;
      }
            static IndexOfOperationFactory() {
      // aaa holds this factory once IndexOfOperationFactory is first used.
      @aaa = new IndexOfOperation.IndexOfOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(IndexOfOperation).TypeHandle);
            }
      /// <summary>
      /// A new IndexOfOperation per call.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new IndexOfOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelplast")]
internal partial class LastOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class LastOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records LastOperation's handle.
      /// </summary>
      public LastOperationFactory()  {
        FInstanceTypeHandle = typeof(LastOperation).TypeHandle;
      }
            static LastOperationFactory() {
      // The factory goes into aab before LastOperation's class constructor is forced.
      @aab = new LastOperation.LastOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(LastOperation).TypeHandle);
            }
      public virtual System.Object CreateInstance()    {
        
        return new LastOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpLet")]
internal partial class LetOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class LetOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records LetOperation's handle.
      /// </summary>
      public LetOperationFactory()  {
        FInstanceTypeHandle = typeof(LetOperation).TypeHandle;
      }
            static LetOperationFactory() {
      // Stores the factory in aac and initializes LetOperation.
      @aac = new LetOperation.LetOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(LetOperation).TypeHandle);
            }
      /// <summary>
      /// Builds a new LetOperation each call.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new LetOperation();
        }
    }
}

[Eco.Ocl.Support.EcoOclOperationResourcedHelpAttribute("Eco.Internal.BoldOclConst:OclHelpMaxLength")]
internal partial class MaxLengthOperation : Eco.Ocl.Support.OclOperationBase {

    [ComVisible(false)]
[CLSCompliant(false)]
    public partial class MaxLengthOperationFactory : Borland.Delphi.ClassHandle {
            
      /// <summary>
      /// Records MaxLengthOperation's handle.
      /// </summary>
      public MaxLengthOperationFactory()  {
        FInstanceTypeHandle = typeof(MaxLengthOperation).TypeHandle;
      }
            static MaxLengthOperationFactory() {
      // aad receives the last factory in this namespace.
      @aad = new MaxLengthOperation.MaxLengthOperationFactory();
        RuntimeHelpers.RunClassConstructor(typeof(MaxLengthOperation).TypeHandle);
            }
      /// <summary>
      /// Returns a fresh MaxLengthOperation each call; like every factory here, it keeps no
      /// reference to the objects it creates.
      /// </summary>
      public virtual System.Object CreateInstance()    {
        
        return new MaxLengthOperation();
        }
    }
}
}
