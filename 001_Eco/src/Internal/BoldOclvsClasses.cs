namespace Eco.Internal
{
#region Interface

using Borland.Delphi;
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using Eco.UmlRt;
using Eco.Ocl.Support;
using Eco.ObjectRepresentation;
using Eco.Exceptions;
using Eco.Subscription;

#endregion Interface

#region Implementation
using Eco.Internal.Units;
#endregion Implementation

#if !PrintCode
    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclNode : IOclValue
    {
        private uint fFlags;
        private IElement fElement;
        private IClassifier fClassifierValue;
        private bool fIsTypeNode;
        private int fPosition;
        protected IOclType fOclType;

        private void SetElementFlag(int Flag, bool Value)
        {
            if (Value)
            {
                fFlags |= (uint)Flag;
            }
            else
            {
                fFlags &= (uint)~Flag;
            }
        }

        private bool GetElementFlag(int Flag)
        {
            bool Result = (Flag & (int)fFlags) != 0;
            return Result;
        }

        public TBoldOclNode()
        {
            fOclType = TOclType.AnyType();
            IsConstant = false;
        }

        public virtual void
        AcceptVisitor(TBoldOclVisitor V)
        {
        }

        public IElement Element
        {
            get
            {
                IElement Result;
                if (fIsTypeNode)
                {
                    throw new EcoInternalErrorException("TBoldOclNode.get_Element, node is type");
                }
                Result = fElement;
                return Result;
            }
        }

		public IOclType OclType {
			get {
				IOclType Result;
				Result = fOclType;
				return Result;
			}
				[param: In]
				set {
				fOclType = value;
			}
		}

		[Browsable(false)]
		public bool NeedsListCoercion {
			get {
				bool Result;
				Result = GetElementFlag(1);
				return Result;
			}
				set {
				SetElementFlag(1, value);
			}
		}

		[Browsable(false)]
		public bool IsConstant {
			get {
				bool Result;
				Result = GetElementFlag(2);
				return Result;
			}
				set {
				SetElementFlag(2, value);
			}
		}

		[Browsable(false)]
		public bool Resubscribe {
			get {
				bool Result;
				Result = GetElementFlag(4);
				return Result;
			}
			set {
				SetElementFlag(4, value);
			}
		}

		[Browsable(false)]
		public bool HastemporaryDummyValue {
			get {
				bool Result;
				Result = GetElementFlag(8);
				return Result;
			}
			set {
				SetElementFlag(8, value);
			}
		}

		[Browsable(false)]
		public bool OwnsValue {
			get {
				bool Result;
				Result = GetElementFlag(16);
				return Result;
			}
			set {
				SetElementFlag(16, value);
			}
		}

        public IElement GetResult()
        {
            IElement Result;
            if (IsTypeNode)
            {
                throw new EcoInternalErrorException("Evaluator should never return a type");
            }
            Result = Element;
            if ((Result != null) && OwnsValue)
            {
                Result = Result.CloneValue(true);
                if (Result is IObjectList)
                {
                    (Result as IObjectList).RemoveDeletedObjects = true;
                }
            }
            return Result;
        }

        public void SetOwnedElement(IElement value)
        {
            fIsTypeNode = false;
            OwnsValue = true;
            fElement = value;
        }

        public void SetReferenceElement(IElement value)
        {
            fIsTypeNode = false;
            OwnsValue = false;
            fElement = value;
        }

        public void SetReferenceClassifier(IClassifier value)
        {
            fIsTypeNode = true;
            OwnsValue = false;
            fClassifierValue = value;
        }

        public void TransferValue(IOclValue node)
        {
            TBoldOclNode N = node as TBoldOclNode;
            N.fIsTypeNode = fIsTypeNode;
            N.fElement = fElement;
            N.fClassifierValue = fClassifierValue;
            N.OwnsValue = OwnsValue;
            OwnsValue = false;
            fElement = null;
            fClassifierValue = null;
        }

        public virtual void
        ClearReferencedValues()
        {
            if (!OwnsValue)
            {
                fElement = null;
            }
        }

        public bool
        IsTypeNode
        {
            get
            {
                bool Result;
                Result = fIsTypeNode;
                return Result;
            }
        }

        public IClassifier
        ClassifierValue
        {
            get
            {
                IClassifier Result;
                if (!fIsTypeNode)
                {
                    throw new EcoInternalErrorException("Node is not type node");
                }
                Result = fClassifierValue;
                return Result;
            }
        }

        [Browsable(false)]
        public virtual bool
        IsReadOnly
        {
            get
            {
                bool Result;
                Result = IsConstant;
                return Result;
            }
        }

        public void SetDefaultValue(IOclOperationSupport support)
        {
            fClassifierValue = null;
            if (OclType.HasUmlType())
            {
                IElement Elem = support.CreateNewVariable(OclType);
                if (OclType.IsSimpleType())
                {
                    Elem.AsObject = ((ISimpleType)OclType.UMLType).DefaultContent;
                }
                else if (OclType.IsObjectType())
                {
                    Elem.AsObject = null;
                }
                SetOwnedElement(Elem);
            }
            else
            {
                SetReferenceElement(null);
            }
        }

        public int
        Pos
        {
            get
            {
                int Result;
                Result = fPosition;
                return Result;
            }
        }

        [Browsable(false)]
        public int 
        Position
        {
			get 
			{
				int Result;
				Result = fPosition;
				return Result;
			}
			set 
			{
				fPosition = value;
			}
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclVisitor
    {

        public virtual void
        VisitTBoldOclNode(TBoldOclNode N)
        {
        }

        public virtual void
        VisitTBoldOclListCoercion(TBoldOclListCoercion N)
        {
        }

        public virtual void
        VisitTBoldOclCollectionLiteral(TBoldOClCollectionLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclOperation(TBoldOclOperation N)
        {
        }

        public virtual void
        VisitTBoldOclIteration(TBoldOclIteration N)
        {
        }

        public virtual void
        VisitTBoldOclMember(TBoldOclMember N)
        {
        }

        public virtual void
        VisitTBoldOclLiteral(TBoldOclLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclStrLiteral(TBoldOclStrLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclNumericLiteral(TBoldOclNumericLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclNamedEnumLiteral(TBoldOclNamedEnumLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclTypedEnumLiteral(TBoldOclTypedEnumLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclIntLiteral(TBoldOclIntLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclMomentLiteral(TBoldOclMomentLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclDateLiteral(TBoldOclDateLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclTimeLiteral(TBoldOclTimeLiteral N)
        {
        }

        public virtual void
        VisitTBoldOclVariableBinding(TBoldOclVariableBinding N)
        {
        }

        public virtual void
        VisitTBoldOclVariableReference(TBoldOclVariableReference N)
        {
        }

        public virtual void
        VisitTBoldOclTypeNode(TBoldOclTypeNode N)
        {
        }
    }


#region Literals
    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclListCoercion : TBoldOclNode
    {
        public TBoldOclNode Child;

        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclListCoercion(this);
        }

        public override void
        ClearReferencedValues()
        {
            base.ClearReferencedValues();
            if (Child != null)
            {
                Child.ClearReferencedValues();
            }
        }
    }



    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOClCollectionLiteral : TBoldOclLiteral
    {
        public TBOCollectionKind CollectionKind;
        public bool IsRange;
        public TBoldOclNode RangeStart;
        public TBoldOclNode RangeStop;
        public TBoldOclNodeList Elements;

        public override void AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclCollectionLiteral(this);
        }

        public override void ClearReferencedValues()
        {
            base.ClearReferencedValues();
            if (Elements != null)
            {
                Elements.ClearReferencedValues();
            }
            if (RangeStart != null)
            {
                RangeStart.ClearReferencedValues();
            }
            if (RangeStop != null)
            {
                RangeStop.ClearReferencedValues();
            }
        }
    }



    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclLiteral : TBoldOclNode
    {
        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclLiteral(this);
        }
    }

#endregion Literals

#region Operations
    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclOperation : TBoldOclNode
    {
        internal TBoldOclNodeList fArgs;
        internal int fWeight;
        internal int fDepth;
        internal bool fForceParenthesis;
        public TBoldOCLIteratorSpecifier IteratorSpecifier;
        public IOclOperation Symbol;
        public String OperationName;
        
        [Browsable(false)]
        public TBoldOclNodeList
        Args
        {
            get
            {
                TBoldOclNodeList Result;
                Result = fArgs;
                return Result;
            }
        }

        [Browsable(false)]
        public int Weight
        {
			get 
			{
				int Result;
				Result = fWeight;
				return Result;
			}
			set 
			{
				fWeight = value;
			}
        }

        [Browsable(false)]
        public bool ForceParenthesis
        {
			get 
			{
				bool Result;
				Result = fForceParenthesis;
				return Result;
			}
			set 
			{
				fForceParenthesis = value;
			}
        }

        [Browsable(false)]
        public int Depth
        {
			get 
			{
				int Result;
				Result = fDepth;
				return Result;
			}
			set 
			{
				fDepth = value;
			}
        }

        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclOperation(this);
        }

        public override bool
        IsReadOnly
        {
            get
            {
                bool Result;
                bool[] ChildReadOnly;
                int i;
                int lastIndex;
                int argCount;
                argCount = Args.Count();
                if (argCount < 0)
                {
                    argCount = 0;
                }
                ChildReadOnly = new bool[argCount];
                lastIndex = Args.Count() - 1;
                for (i = 0; i <= lastIndex; i++)
                {
                    ChildReadOnly[i] = Args[i].IsReadOnly;
                }
                if ((!IsConstant) && (!Symbol.ResultIsReadOnly(ChildReadOnly)))
                {
                    Result = 0 != 0;
                    return Result;
                }
                else
                {
                    Result = 0 == 0;
                    return Result;
                }
            }
        }

        public override void
        ClearReferencedValues()
        {
            base.ClearReferencedValues();
            if (Args != null)
            {
                Args.ClearReferencedValues();
            }
        }

        public TBoldOclOperation()
        {
            fArgs = new TBoldOclNodeList();
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclIteration : TBoldOclOperation
    {
        public TBoldOclVariableBinding LoopVar;

        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclIteration(this);
        }
        public override void
        ClearReferencedValues()
        {
            base.ClearReferencedValues();
            if (LoopVar != null)
            {
                LoopVar.ClearReferencedValues();
            }
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclVariableBinding : TBoldOclNode
    {
        public String VariableName;

        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclVariableBinding(this);
        }

        public virtual void
        Subscribe(ISubscriber Subscriber)
        {
        }
    }



    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclMember : TBoldOclNode
    {
        private TBoldOclNode fMemberOf;
        public String MemberName;
        public TOclType MemberType;
        public TBoldOclNodeList Qualifier;
        public IStructuralFeature MemberMeta;

        public override void AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclMember(this);
        }

        public override bool IsReadOnly
        {
            get
            {
                bool Result;
                IStructuralFeature A;
                A = MemberMeta;
                if (!MemberOf.OclType.IsListType() && Qualifier == null && (!A.IsDerived || A.IsReverseDerived) && A.SaveAction != SaveAction.saWhenCreated)
                {
                    Result = 0 != 0;
                }
                else
                {
                    Result = 0 == 0;
                }
                return Result;
            }
        }

        [Browsable(false)]
        public TBoldOclNode MemberOf
        {
			get 
			{
				TBoldOclNode Result;
				Result = fMemberOf;
				return Result;
			}
			[param: In]
			set 
			{
				fMemberOf = value;
			}
        }

        public override void
        ClearReferencedValues()
        {
            base.ClearReferencedValues();
            if (MemberOf != null)
            {
                MemberOf.ClearReferencedValues();
            }
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclStrLiteral : TBoldOclLiteral
    {
        public String StrValue;

        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclStrLiteral(this);
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclNumericLiteral : TBoldOclLiteral
    {
        public double FloatValue;

        public override void 
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclNumericLiteral(this);
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclNamedEnumLiteral : TBoldOclLiteral, IOclNamedEnumLiteral
    {
        private String fName;

        public String
        Name
        {
			get 
			{
				String Result;
				Result = fName;
				return Result;
			}
			set 
			{
				fName = value;
			}
        }

        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclNamedEnumLiteral(this);
        }

        public new IElement
        Element
        {
            get
            {
                IElement result = base.Element;
                return result;
            }
        }

        public new IOclType
        OclType
        {
            get
            {
                IOclType result = base.OclType;
                return result;
            }

			set {
                base.OclType = value;
            }
        }

        public new void
        SetOwnedElement(IElement value)
        {
            base.SetOwnedElement(value);
        }

        public new void
        SetReferenceElement(IElement value)
        {
            base.SetReferenceElement(value);
        }

        public new void
        SetReferenceClassifier(IClassifier value)
        {
            base.SetReferenceClassifier(value);
        }

        public new void
        SetDefaultValue(IOclOperationSupport support)
        {
            base.SetDefaultValue(support);
        }

        public new bool
        IsTypeNode
        {
            get
            {
                return base.IsTypeNode;
            }
        }

        public new bool
        OwnsValue
        {
            get
            {
                return base.OwnsValue;
            }

			set {
				base.OwnsValue = value;
			}
        }

        public new int
        Pos
        {
            get
            {
                return base.Pos;
            }
        }

        public new IClassifier
        ClassifierValue
        {
            get
            {
                return base.ClassifierValue;
            }
        }

        public new void
        TransferValue(IOclValue node)
        {
            base.TransferValue(node);
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclTypedEnumLiteral : TBoldOclLiteral
    {
        private IEnumerationType fEnumType;
        private IEnumerationLiteral fEnumValue;

        [Browsable(false)]
        public IEnumerationType
        EnumType
        {
			get 
			{
				IEnumerationType Result;
				Result = fEnumType;
				return Result;
			}
			set 
			{
				fEnumType = value;
			}
        }

        [Browsable(false)]
        public IEnumerationLiteral
        EnumValue
        {
			get 
			{
				IEnumerationLiteral Result;
				Result = fEnumValue;
				return Result;
			}
			set 
			{
				fEnumValue = value;
			}
        }

        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclTypedEnumLiteral(this);
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclIntLiteral : TBoldOclNumericLiteral
    {
        public int IntValue;

        public override void 
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclIntLiteral(this);
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclMomentLiteral : TBoldOclLiteral
    {
        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclMomentLiteral(this);
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclDateLiteral : TBoldOclMomentLiteral
    {
        private DateTime fDateTimeValue;

        private DateTime
        GetDateValue()
        {
            DateTime Result;
            Result = fDateTimeValue;
            return Result;
        }

        private void
        SetDateValue([In] DateTime Value)
        {
            fDateTimeValue = Value;
        }

        public override void 
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclDateLiteral(this);
        }

        [Browsable(false)]
        public DateTime
        DateValue
        {
            get
            {
                DateTime Result = GetDateValue();
                return Result;
            }

            [param: In]
            set { SetDateValue(value); }
        }
    }


    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclTimeLiteral : TBoldOclMomentLiteral
    {
        private TimeSpan fTimeValue;

        private TimeSpan
        GetTimeValue()
        {
            TimeSpan Result;
            Result = fTimeValue;
            return Result;
        }

        private void
        SetTimeValue([In] TimeSpan Value)
        {
            fTimeValue = Value;
        }

        public override void 
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclTimeLiteral(this);
        }

        [Browsable(false)]
        public TimeSpan
        TimeValue
        {
            get
            {
                TimeSpan Result = GetTimeValue();
                return Result;
            }

            [param: In]
            set { SetTimeValue(value); }
        }
    }

#endregion Literals

#region Variables
    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclVariableReference : TBoldOclNode
    {
        public System.String VariableName;
        public TBoldOclVariableBinding VariableBinding;

        public override void AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclVariableReference(this);
        }

        public override void ClearReferencedValues()
        {
            base.ClearReferencedValues();
            if (VariableBinding != null)
            {
                VariableBinding.ClearReferencedValues();
            }
        }
    }

#endregion Variables
    

#region Misc
    [TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public class TBoldOclTypeNode : TBoldOclNode
    {
        public System.String typeName;

        public override void
        AcceptVisitor(TBoldOclVisitor V)
        {
            V.VisitTBoldOclTypeNode(this);
        }
    }
#endregion Misc

#endif
}
