namespace Eco.Ocl.Support
{
    using Eco.ObjectRepresentation;

    /// <summary>
    /// The base of the OCL operations: Init declares the name, the formal parameters and the result
    /// type (given or deduced from the arguments); Evaluate computes the result from the argument
    /// values.
    /// </summary>
    public abstract class OclOperationBase : IOclOperation
    {
        private string fName;
        private IOclType[] fFormalParameters = new IOclType[0];

        /// <summary>The standard types and services the operation works with.</summary>
        public IOclOperationSupport Support { get; private set; }

        /// <summary>The name used in expressions.</summary>
        public string Name
        {
            get { return fName; }
        }

        /// <summary>Types of the formal parameters (the first is the receiver).</summary>
        public IOclType[] FormalParameters
        {
            get { return fFormalParameters; }
        }

        /// <summary>How many trailing parameters repeat (0 when none).</summary>
        public int RepeatParameters { get; protected set; }

        /// <summary>The result type, when it is given.</summary>
        public IOclType ResultType { get; private set; }

        /// <summary>How the result type follows from the arguments.</summary>
        public OclResultTypeDeduceMethod DeduceMethod { get; private set; }

        /// <summary>Whether the operation is written between its two arguments.</summary>
        public bool IsInfix { get; protected set; }

        /// <summary>Whether the arguments are first brought to their common type.</summary>
        public bool ArgsNeedCommonType { get; protected set; }

        /// <summary>Gives the operation its support and lets it declare itself.</summary>
        public void Install(IOclOperationSupport support)
        {
            Support = support;
            Init();
        }

        /// <summary>Declares the operation (calls InternalInit).</summary>
        protected virtual void Init()
        {
        }

        /// <summary>Computes the result from the argument values.</summary>
        public virtual void Evaluate(IOclOperationParameters Params)
        {
        }

        /// <summary>Whether the result is read-only, given which arguments are; by default always.</summary>
        public virtual bool ResultIsReadOnly(bool[] args)
        {
            return true;
        }

        /// <summary>Declares an operation with a given result type.</summary>
        protected void InternalInit(string name, IOclType[] formalParameters, IOclType resultType)
        {
            fName = name;
            fFormalParameters = formalParameters ?? new IOclType[0];
            ResultType = resultType;
            DeduceMethod = OclResultTypeDeduceMethod.rdmNoDeduceMethod;
        }

        /// <summary>Declares an operation whose result type follows from its arguments.</summary>
        protected void InternalInit(string name, IOclType[] formalParameters, OclResultTypeDeduceMethod deduceMethod)
        {
            fName = name;
            fFormalParameters = formalParameters ?? new IOclType[0];
            ResultType = null;
            DeduceMethod = deduceMethod;
        }
    
        /// <summary>The value held by argument slot i (null for an empty slot).</summary>
        protected static object ValueOf(IOclOperationParameters Params, int i)
        {
            return Params.Values[i].Element?.AsObject;
        }

        /// <summary>The collection held by argument slot i, or null.</summary>
        protected IElementCollection ListOf(IOclOperationParameters Params, int i)
        {
            return Support.GetAsList(Params.Values[i]);
        }

        /// <summary>Puts a new constant of the result type in the result slot.</summary>
        protected void SetResult(IOclOperationParameters Params, object value)
        {
            Params.Result.SetOwnedElement(Support.CreateNewConstant(Params.Result.OclType.HasUmlType() ? Params.Result.OclType : null, value));
        }

        /// <summary>Puts a new, empty collection of the result type in the result slot.</summary>
        protected IElementCollection NewResultList(IOclOperationParameters Params)
        {
            IElementCollection list = (IElementCollection)Support.CreateNewVariable(Params.Result.OclType);
            Params.Result.SetOwnedElement(list);
            return list;
        }
    }
}
