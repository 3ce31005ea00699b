/*
 * Turns the pieces a generated OCL parser recognizes into a tree of OCL nodes: each Make method
 * receives parser stack elements that carry a lexeme, a list, a name or an already built node, and
 * returns a new stack element whose Node, List, Name or range fields hold the result. Argument
 * lists are grown with MakeList, PushList and MakeEmptyList and later drained into node lists by
 * RetrieveNodeList, which then detaches the list from its stack element. Binary operations go
 * through Balance, which rotates chains of the same associative operator so they become shallower,
 * counting rotations in a shared field. MakeMember uses the type system given to the constructor
 * to resolve enumeration literals, and MakeOperation turns iterator names such as select or
 * collect into iteration nodes. Literal builders convert lexeme text into int, double, date and
 * time values and report conversion failures as EBoldOCLAbort with the source offset.
 */
namespace Eco.Internal {
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using System.Text;
    using Eco.Support;
    using Eco.UmlRt;
    using Eco.Ocl.ParserCore;

    [TUnitNameAttribute("Eco.Internal.BoldOclParserCoreBackend")]
    public partial class TBoldOclParserCoreBackend : IBoldOclParserCoreBackend {
	    
	    /// <summary>
	    /// Number of tree rotations Balance has performed over the life of this instance; in this
	    /// class it is only ever incremented.
	    /// </summary>
	    private int fRotations;
	    
	    /// <summary>
	    /// Type system that MakeMember asks for classifiers by name when it sees a two-part name
	    /// that may denote an enumeration literal.
	    /// </summary>
	    private IEcoTypeSystem fTypeSystem;
	    
	    /// <summary>
	    /// Appends the Node of every element in ParseList.List, in list order, to NodeList. A null
	    /// element or a null list does nothing. Each element must be a BoldOclStackElement whose
	    /// Node is a TBoldOclNode, or the casts throw.
	    /// </summary>
	    private void RetrieveNodeList(BoldOclStackElement ParseList, TBoldOclNodeList NodeList) {
	        if (ParseList?.List != null) {
	            int last, index;
	            ArrayList elements = ((ArrayList)(ParseList.List));
	            int first = 0;
		        last = (elements.Count - 1);
	        for (index = first; index <= last; index++) {
	                NodeList.Add(((TBoldOclNode)((elements[index] as BoldOclStackElement).Node)));
	            }
	            // Clears the list reference once its nodes are copied, so this stack element no
	            // longer points at the list that was just turned into nodes.
	            ParseList.List = null;
	        }
	    }
	    
	    /// <summary>
	    /// Builds the loop variable binding for an iteration from the parameter element's name and
	    /// offset. When Params is null, a fresh binding with its default name and position is still
	    /// returned, so every iteration gets a LoopVar.
	    /// </summary>
	    private TBoldOclVariableBinding MakeLoopVar(BoldOclStackElement Params) {
	        TBoldOclVariableBinding result;
	        result = new TBoldOclVariableBinding();
	        if (Params != null) {
	            result.Position = Params.Offset;
	            result.VariableName = Params.Name;
	            // A loop variable that carries a declared type is rejected here; only untyped loop
	            // variables are accepted.
	            if ((Params.DeclaratorTypeList != null) && (((ArrayList)(Params.DeclaratorTypeList)).Count > 0)) {
	                throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeExplicitTypesNotAllowed"));
	            }
	        }
	        return result;
	    }
	    
	    /// <summary>
	    /// Rebalances a binary node for the associative operators +, *, or and and. It treats an
	    /// operand that is itself a flattenable node of the same operator as a subtree with a
	    /// stored Depth, and any other operand as depth -1. Weight is right depth minus left depth.
	    /// When one side is two or more levels deeper, it rotates that child above the root and
	    /// rebalances both. The operand nodes are changed in place, and their Depth values must
	    /// already have been set by earlier calls, as Make2Operation does for every node it builds.
	    /// </summary>
	    private TBoldOclOperation Balance(TBoldOclOperation Root) {
	        OclOperationRoot state;
	        TBoldOclOperation LHS;
	        TBoldOclOperation RHS;
	        TBoldOclOperation Result;
	        // OclOperationRoot is a struct holding the current root, so GetFlattenableOperand can
	        // read it by reference while the root is swapped during rotation.
	        state.Root = Root;
	        // Operator names are compared case-insensitively. An and that was explicitly
	        // parenthesized is left as it is, while +, *, and or roots are balanced whatever their
	        // own ForceParenthesis flag says.
	        if ((Borland.Delphi.Units.System.CompareText(state.Root.OperationName, "+") == 0) || (Borland.Delphi.Units.System.CompareText(state.Root.OperationName, "*") == 0) || (Borland.Delphi.Units.System.CompareText(state.Root.OperationName, "or") == 0) || ((Borland.Delphi.Units.System.CompareText(state.Root.OperationName, "and") == 0) && !state.Root.ForceParenthesis)) {
	            LHS = GetFlattenableOperand(ref state, 0);
	            RHS = GetFlattenableOperand(ref state, 1);
	            // Both operands are leaves of the chain, so this node is the lowest level: weight
	            // 0, depth 0. The other branches follow from treating a missing flattenable
	            // operand as depth -1. For example, LHS null and RHS depth 1 give weight 2 and
	            // depth 2.
	            if ((LHS == null) && (RHS == null)) {
	                state.Root.Weight = 0;
	                state.Root.Depth = state.Root.Weight;
	            } else if (LHS == null) {
	                state.Root.Weight = RHS.Depth + 1;
	                state.Root.Depth = state.Root.Weight;
	            } else if (RHS == null) {
	                state.Root.Weight = (-(LHS.Depth) - 1);
	                state.Root.Depth = Math.Abs(state.Root.Weight);
	            } else {
	                // Both sides are chain nodes. For example, left depth 0 and right depth 2 give
	                // weight 2 and depth 3, which triggers a left rotation below.
	                state.Root.Weight = (RHS.Depth - LHS.Depth);
	                state.Root.Depth = (Math.Max(LHS.Depth, RHS.Depth) + 1);
	            }
	            // Right-heavy case, traced on a+(b+(c+d)). The root's right operand is b+(c+d),
	            // with weight 2. Its left argument b moves into the root, giving a+b, which is
	            // rebalanced to depth 0. That node becomes the right child's left argument, and
	            // rebalancing the right child gives (a+b)+(c+d) with depth 1.
	            if (state.Root.Weight >= 2) {
	                TBoldOclNode movedArg = RHS.Args[0];
	                state.Root.Args[1] = movedArg;
	                RHS.Args[0] = Balance(state.Root);
	                state.Root = Balance(RHS);
	                fRotations++;
	            } else if (state.Root.Weight <= -2) {
	                TBoldOclNode movedArg = LHS.Args[1];
	                state.Root.Args[0] = movedArg;
	                LHS.Args[1] = Balance(state.Root);
	                state.Root = Balance(LHS);
	                fRotations++;
	            }
	        }
	        Result = state.Root;
	        return Result;
	    }
	    
	    /// <summary>
	    /// Keeps the type system for later enumeration lookups. No null check is done here, and
	    /// MakeMember calls it for every two-part name.
	    /// </summary>
	    public TBoldOclParserCoreBackend(IEcoTypeSystem TypeSystem) : 
	            base() {
	        this.fTypeSystem = TypeSystem;
	    }
	    
	    /// <summary>
	    /// Starts a one-element list holding a clone of First. The result element's offset is Offs
	    /// and its List is a new ArrayList.
	    /// </summary>
	    public BoldOclStackElement MakeList(BoldOclStackElement First, int Offs) {
	        ArrayList list;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        list = new ArrayList();
	        list.Add(First.Clone());
	        result.List = list;
	        return result;
	    }
	    
	    /// <summary>
	    /// Puts a clone of First at the front of List's existing ArrayList and hands that same
	    /// ArrayList to the new element. A right-recursive chain such as PushList(a, PushList(b,
	    /// MakeList(c))) therefore yields [a, b, c] in source order.
	    /// </summary>
	    public BoldOclStackElement PushList(BoldOclStackElement First, BoldOclStackElement List, int Offs) {
	        ArrayList list;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        list = ((ArrayList)(List.List));
	        // Inserts into the shared list object instead of copying it, so List and the returned
	        // element refer to the same ArrayList afterwards.
	        list.Insert(0, First.Clone());
	        result.List = list;
	        return result;
	    }
	    
	    /// <summary>
	    /// Returns an element at offset 0 with an empty, non-null list. RetrieveNodeList on it adds
	    /// nothing, and MakeOperation sees no qualifier only when List is null, not when it is
	    /// empty.
	    /// </summary>
	    public BoldOclStackElement MakeEmptyList() {
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(0);
	        result.List = new ArrayList();
	        return result;
	    }
	    
	    /// <summary>
	    /// Marks an operation node so that Balance and GetFlattenableOperand do not merge it into a
	    /// surrounding chain. Any other kind of node passes through unchanged, and the same element
	    /// is returned rather than a copy.
	    /// </summary>
	    public BoldOclStackElement ForceParenthesis(BoldOclStackElement arg) {
	        BoldOclStackElement result;
	        if (arg.Node is TBoldOclOperation) {
	            ((TBoldOclOperation)(arg.Node)).ForceParenthesis = true;
	        }
	        result = arg;
	        return result;
	    }
	    
	    /// <summary>
	    /// Builds a one-argument operation node. The result element takes arg1's offset while the
	    /// node's Position is Offs. No balancing is done, since Balance only handles two-argument
	    /// chains.
	    /// </summary>
	    public BoldOclStackElement Make1Operation(string OpName, BoldOclStackElement arg1, int Offs) {
	        TBoldOclOperation op;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(arg1.Offset);
	        op = new TBoldOclOperation();
	        op.Position = Offs;
	        op.Args.Add(((TBoldOclNode)(arg1.Node)));
	        op.OperationName = OpName;
	        result.Node = op;
	        return result;
	    }
	    
	    /// <summary>
	    /// Builds a two-argument operation and passes it through Balance. The node that ends up in
	    /// result.Node may therefore be a different node from the one created here, if a rotation
	    /// moved another node to the top.
	    /// </summary>
	    public BoldOclStackElement Make2Operation(string OpName, BoldOclStackElement arg1, BoldOclStackElement arg2, int Offs) {
	        TBoldOclOperation op;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        op = new TBoldOclOperation();
	        op.Position = Offs;
	        op.Args.Add(((TBoldOclNode)(arg1.Node)));
	        op.Args.Add(((TBoldOclNode)(arg2.Node)));
	        op.OperationName = OpName;
	        // Balancing here, at creation time, is what gives each chain node the Depth value that
	        // later Balance calls read from its operands.
	        op = Balance(op);
	        result.Node = op;
	        return result;
	    }
	    
	    /// <summary>
	    /// Builds a three-argument operation with the arguments in order. It is not balanced, and
	    /// its Depth and Weight are left as newly created.
	    /// </summary>
	    public BoldOclStackElement Make3Operation(string OpName, BoldOclStackElement arg1, BoldOclStackElement arg2, BoldOclStackElement arg3, int Offs) {
	        TBoldOclOperation op;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        op = new TBoldOclOperation();
	        op.Position = Offs;
	        op.Args.Add(((TBoldOclNode)(arg1.Node)));
	        op.Args.Add(((TBoldOclNode)(arg2.Node)));
	        op.Args.Add(((TBoldOclNode)(arg3.Node)));
	        op.OperationName = OpName;
	        result.Node = op;
	        return result;
	    }
	    
	    /// <summary>
	    /// The OpName argument is ignored; the node is always named "unary-", which keeps negation
	    /// distinct from binary subtraction.
	    /// </summary>
	    public BoldOclStackElement MakeUnaryMinus(string OpName, BoldOclStackElement arg1, int Offs) {
	        BoldOclStackElement result;
	        result = Make1Operation("unary-", arg1, Offs);
	        return result;
	    }
	    
	    /// <summary>
	    /// Creates an empty collection literal of the given kind. MakeLiteralCollection later fills
	    /// it with elements or a range.
	    /// </summary>
	    public BoldOclStackElement MakeCollectionKind(CollectionKind Kind, int Offs) {
	        TBoldOClCollectionLiteral literal;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        literal = new TBoldOClCollectionLiteral();
	        literal.Position = Offs;
	        // Any kind other than set or bag, including sequence and any other value, becomes a
	        // sequence literal.
	        if (Kind == CollectionKind.SetKind) {
	            literal.CollectionKind = TBOCollectionKind.OclSet;
	        } else if (Kind == CollectionKind.BagKind) {
	            literal.CollectionKind = TBOCollectionKind.OclBag;
	        } else {
	            literal.CollectionKind = TBOCollectionKind.OclSequence;
	        }
	        result.Node = literal;
	        return result;
	    }
	    
	    /// <summary>
	    /// Time expressions are rejected: this method always throws an abort error carrying the
	    /// offset.
	    /// </summary>
	    public BoldOclStackElement MakeTimeExpression(BoldOclStackElement Kind, int Offs) {
	        throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeTimeExpressionsUnImpl"), new object[] {
	                        Offs}, EBoldOCLError.ErrorOptions.None);
	    }
	    
	    /// <summary>
	    /// Returns an element whose Name is the lexeme text; it carries no node.
	    /// </summary>
	    public BoldOclStackElement MakeName(BoldOclStackElement Name, int Offs) {
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        result.Name = Borland.Delphi.Units.System.AnsiString(((SSYaccStackElement)(Name)).lexeme().lexeme());
	        return result;
	    }
	    
	    /// <summary>
	    /// Either part may be null. The name comes from the lexeme, and the type comes from the
	    /// list and enum flag that MakeSimplePath places on its result.
	    /// </summary>
	    public BoldOclStackElement MakeDeclarator(BoldOclStackElement VarName, BoldOclStackElement VarType, int Offs) {
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        if (VarName != null) {
	            result.Name = Borland.Delphi.Units.System.AnsiString(((SSYaccStackElement)(VarName)).lexeme().lexeme());
	        }
	        if (VarType != null) {
	            result.DeclaratorTypeList = VarType.List;
	            result.SimpleTypeSpecifierIsEnum = VarType.SimpleTypeSpecifierIsEnum;
	        }
	        return result;
	    }
	    
	    /// <summary>
	    /// Keeps the bound nodes in Start and Stop. MakeLiteralCollection uses a non-null Start to
	    /// tell a range from a plain element list.
	    /// </summary>
	    public BoldOclStackElement MakeRange(BoldOclStackElement Start, BoldOclStackElement Stop, int Offs) {
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        result.Start = Start.Node;
	        result.Stop = Stop.Node;
	        return result;
	    }
	    
	    /// <summary>
	    /// Completes the literal made by MakeCollectionKind: the same node object is reused, and
	    /// its Position is overwritten with this rule's offset.
	    /// </summary>
	    public BoldOclStackElement MakeLiteralCollection(BoldOclStackElement CollectionType, BoldOclStackElement ExprListOrRange, int Offs) {
	        TBoldOClCollectionLiteral collection;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        collection = ((TBoldOClCollectionLiteral)(CollectionType.Node));
	        collection.Position = Offs;
	        // Range form: only the two bound nodes are kept. Otherwise, the expression list is
	        // drained into a fresh Elements list, and an empty or null list gives zero elements.
	        if (ExprListOrRange.Start != null) {
	            collection.IsRange = true;
	            collection.RangeStart = ((TBoldOclNode)(ExprListOrRange.Start));
	            collection.RangeStop = ((TBoldOclNode)(ExprListOrRange.Stop));
	        } else {
	            collection.IsRange = false;
	            collection.Elements = new TBoldOclNodeList();
	            RetrieveNodeList(ExprListOrRange, collection.Elements);
	        }
	        result.Node = collection;
	        return result;
	    }
	    
	    /// <summary>
	    /// User-specified enumeration types are rejected: this method always throws an abort error
	    /// with the offset.
	    /// </summary>
	    public BoldOclStackElement MakeSimpleEnumType(BoldOclStackElement Enumeration, int Offs) {
	        throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeUserSpecifiedEnumsUnImpl"), new object[] {
	                        Offs}, EBoldOCLError.ErrorOptions.None);
	    }
	    
	    /// <summary>
	    /// Accepts a type path only when it has exactly one entry and passes that same list on as
	    /// the type list. The enum flag is set to false.
	    /// </summary>
	    public BoldOclStackElement MakeSimplePath(BoldOclStackElement Path, int Offs) {
	        BoldOclStackElement result;
	        ArrayList PathList;
	        BoldOclStackElement simpleType;
	        PathList = ((ArrayList)(Path.List));
	        // Zero entries, or two or more entries, are both reported as an unsupported package
	        // specification.
	        if (PathList.Count != 1) {
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boePackageSpecUnImpl"), new object[] {
	                            Offs}, EBoldOCLError.ErrorOptions.None);
	        }
	        simpleType = new BoldOclStackElement(Offs);
	        simpleType.SimpleTypeSpecifierIsEnum = false;
	        simpleType.List = PathList;
	        result = simpleType;
	        return result;
	    }
	    
	    /// <summary>
	    /// Builds a named enumeration literal from the lexeme.
	    /// </summary>
	    public BoldOclStackElement MakeLiteralName(BoldOclStackElement Name, int Offs) {
	        TBoldOclNamedEnumLiteral el;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        el = new TBoldOclNamedEnumLiteral();
	        el.Position = Offs;
	        string literalName = Borland.Delphi.Units.System.AnsiString(((SSYaccStackElement)(Name)).lexeme().lexeme());
	        // Exactly one leading '#' is stripped, so "#red" becomes "red" and "red" stays "red".
	        if (literalName.StartsWith("#")) {
	            literalName = literalName.Remove(0, 1);
	        }
	        el.Name = literalName;
	        result.Node = el;
	        return result;
	    }
	    
	    /// <summary>
	    /// Decodes backslash escapes in the string lexeme into a string literal node. A null Str
	    /// gives an empty value.
	    /// </summary>
	    public BoldOclStackElement MakeLiteralString(BoldOclStackElement Str, int Offs) {
	        int i;
	        char c;
	        TBoldOclStrLiteral strlit;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        strlit = new TBoldOclStrLiteral();
	        if (Str != null) {
	            string strValue_ = Borland.Delphi.Units.System.AnsiString(((SSYaccStackElement)(Str)).lexeme().lexeme());
	            // i is a 1-based position, so each character is read at i - 1.
	            i = 1;
	            StringBuilder tempBuf1_ = new StringBuilder();
	            // The lifted comparison against a null length is false, so a null lexeme string
	            // ends the loop at once and gives an empty value.
	            while (i <= strValue_?.Length) {
	                c = strValue_[i - 1];
	                // An escape needs a following character. A backslash in the last position is
	                // copied as it is by the code after this block.
	                if (c == '\\') {
	                    if (i < strValue_?.Length) {
	                        char c1 = strValue_[i + 1 - 1];
	                        if (c1 == '0') {
	                            tempBuf1_.Append('\0');
	                        } else if (c1 == 'a') {
	                            tempBuf1_.Append(((char)(7)));
	                        } else if (c1 == 'b') {
	                            tempBuf1_.Append(((char)(8)));
	                        } else if (c1 == 't') {
	                            tempBuf1_.Append(((char)(9)));
	                        } else if (c1 == 'r') {
	                            tempBuf1_.Append(((char)(13)));
	                        } else if (c1 == 'v') {
	                            tempBuf1_.Append(((char)(11)));
	                        } else if (c1 == 'f') {
	                            tempBuf1_.Append(((char)(12)));
	                        } else if (c1 == 'n') {
	                            tempBuf1_.Append(((char)(10)));
	                        } else if (c1 == '\'') {
	                            tempBuf1_.Append('\'');
	                        } else if (c1 == '\\') {
	                            tempBuf1_.Append('\\');
	                        } else {
	                            tempBuf1_.Append(c1);
	                        }
	                        // Skips both the backslash and its escape character. For example, the
	                        // lexeme a\tb yields 'a', a tab (character 9), and 'b', while an
	                        // unknown escape such as \q yields just 'q'.
	                        i++;
	                        i++;
	                        continue;
	                    }
	                }
	                tempBuf1_.Append(c);
	                i++;
	            }
	            strlit.StrValue = tempBuf1_.ToString();
	        } else {
	            strlit.StrValue = "";
	        }
	        strlit.Position = Offs;
	        result.Node = strlit;
	        return result;
	    }
	    
	    /// <summary>
	    /// Parses the lexeme as a 32-bit integer with the invariant culture, so digits are read the
	    /// same way on every machine.
	    /// </summary>
	    public BoldOclStackElement MakeLiteralInt(BoldOclStackElement Int, int Offs) {
	        TBoldOclIntLiteral intlit;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        intlit = new TBoldOclIntLiteral();
	        try {
	            intlit.IntValue = int.Parse(Borland.Delphi.Units.System.AnsiString(((SSYaccStackElement)(Int)).lexeme().lexeme()), System.Globalization.CultureInfo.InvariantCulture);
	        } catch (FormatException E) {
	            // Each failure (bad format, null text, value outside the Int32 range such as
	            // 2147483648) is stored as the pending exception and rethrown as a conversion
	            // error with the offset, the lexeme and the target type name.
	            Borland.Delphi.Units.System.ExceptObject = E;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeConversionError"), new object[] {
	                            Offs,
	                            ((SSYaccStackElement)(Int)).lexeme().lexeme(),
	                            "System.Int32"}, EBoldOCLError.ErrorOptions.None);
	        } catch (ArgumentNullException E) {
	            Borland.Delphi.Units.System.ExceptObject = E;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeConversionError"), new object[] {
	                            Offs,
	                            ((SSYaccStackElement)(Int)).lexeme().lexeme(),
	                            "System.Int32"}, EBoldOCLError.ErrorOptions.None);
	        } catch (OverflowException E) {
	            Borland.Delphi.Units.System.ExceptObject = E;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeConversionError"), new object[] {
	                            Offs,
	                            ((SSYaccStackElement)(Int)).lexeme().lexeme(),
	                            "System.Int32"}, EBoldOCLError.ErrorOptions.None);
	        }
	        intlit.Position = Offs;
	        result.Node = intlit;
	        return result;
	    }
	    
	    /// <summary>
	    /// Reads year, month and day from fixed positions in the lexeme: start 1 length 4, start 6
	    /// length 2, and start 9 length 2. Each field is separated from the next by one character.
	    /// </summary>
	    public BoldOclStackElement MakeLiteralDate(BoldOclStackElement Date, int Offs) {
	        TBoldOclDateLiteral datelit;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        datelit = new TBoldOclDateLiteral();
	        int year_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(Date)).lexeme().lexeme())), typeof(char).TypeHandle, 1, 4)))), System.Globalization.CultureInfo.InvariantCulture);
	        int month_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(Date)).lexeme().lexeme())), typeof(char).TypeHandle, 6, 2)))), System.Globalization.CultureInfo.InvariantCulture);
	        int day_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(Date)).lexeme().lexeme())), typeof(char).TypeHandle, 9, 2)))), System.Globalization.CultureInfo.InvariantCulture);
	        try {
	            // Only the DateTime constructor's ArgumentException is converted here. A month of
	            // 13, or day 30 in month 2, is reported as a conversion error to System.DateTime.
	            datelit.DateValue = new System.DateTime(year_, month_, day_);
	        } catch (ArgumentException E) {
	            Borland.Delphi.Units.System.ExceptObject = E;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeConversionError"), new object[] {
	                            Offs,
	                            ((SSYaccStackElement)(Date)).lexeme().lexeme(),
	                            "System.DateTime"}, EBoldOCLError.ErrorOptions.None);
	        }
	        datelit.Position = Offs;
	        result.Node = datelit;
	        return result;
	    }
	    
	    /// <summary>
	    /// Same layout as MakeLiteralDate, followed by hour, minute and second at starts 12, 15 and
	    /// 18, each two characters long, each after one separator character.
	    /// </summary>
	    public BoldOclStackElement MakeLiteralDateTime(BoldOclStackElement DateTime, int Offs) {
	        TBoldOclDateLiteral datelit;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        datelit = new TBoldOclDateLiteral();
	        int year_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(DateTime)).lexeme().lexeme())), typeof(char).TypeHandle, 1, 4)))), System.Globalization.CultureInfo.InvariantCulture);
	        int month_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(DateTime)).lexeme().lexeme())), typeof(char).TypeHandle, 6, 2)))), System.Globalization.CultureInfo.InvariantCulture);
	        int day_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(DateTime)).lexeme().lexeme())), typeof(char).TypeHandle, 9, 2)))), System.Globalization.CultureInfo.InvariantCulture);
	        int hour_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(DateTime)).lexeme().lexeme())), typeof(char).TypeHandle, 12, 2)))), System.Globalization.CultureInfo.InvariantCulture);
	        int minute_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(DateTime)).lexeme().lexeme())), typeof(char).TypeHandle, 15, 2)))), System.Globalization.CultureInfo.InvariantCulture);
	        // A seconds slice that does not parse as an integer becomes 0 rather than raising an
	        // error.
	        int second_ = EcoSupport.StrToIntDef(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(DateTime)).lexeme().lexeme())), typeof(char).TypeHandle, 18, 2)))), 0);
	        try {
	            datelit.DateValue = new System.DateTime(year_, month_, day_, hour_, minute_, second_);
	        } catch (ArgumentException E) {
	            Borland.Delphi.Units.System.ExceptObject = E;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeConversionError"), new object[] {
	                            Offs,
	                            ((SSYaccStackElement)(DateTime)).lexeme().lexeme(),
	                            "System.DateTime"}, EBoldOCLError.ErrorOptions.None);
	        }
	        datelit.Position = Offs;
	        result.Node = datelit;
	        return result;
	    }
	    
	    /// <summary>
	    /// Reads hour, minute and second at starts 1, 4 and 7, each two characters long, and builds
	    /// a duration rather than a date.
	    /// </summary>
	    public BoldOclStackElement MakeLiteralTime(BoldOclStackElement Time, int Offs) {
	        TBoldOclTimeLiteral timelit;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        timelit = new TBoldOclTimeLiteral();
	        int hour_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(Time)).lexeme().lexeme())), typeof(char).TypeHandle, 1, 2)))), System.Globalization.CultureInfo.InvariantCulture);
	        int minute_ = int.Parse(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(Time)).lexeme().lexeme())), typeof(char).TypeHandle, 4, 2)))), System.Globalization.CultureInfo.InvariantCulture);
	        int second_ = EcoSupport.StrToIntDef(Borland.Delphi.Units.System.AnsiString(((char[])(Borland.Delphi.Units.System.CopyArray(((Array)(((SSYaccStackElement)(Time)).lexeme().lexeme())), typeof(char).TypeHandle, 7, 2)))), 0);
	        try {
	            // TimeSpan accepts hours above 23, so 25 hours gives one day and one hour. Only a
	            // total outside the TimeSpan range raises the out-of-range error converted below.
	            timelit.TimeValue = new System.TimeSpan(hour_, minute_, second_);
	        } catch (ArgumentOutOfRangeException E) {
	            Borland.Delphi.Units.System.ExceptObject = E;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeConversionError"), new object[] {
	                            Offs,
	                            ((SSYaccStackElement)(Time)).lexeme().lexeme(),
	                            "System.TimeSpan"}, EBoldOCLError.ErrorOptions.None);
	        }
	        timelit.Position = Offs;
	        result.Node = timelit;
	        return result;
	    }
	    
	    /// <summary>
	    /// Parses a decimal lexeme written with '.' using the separator of EcoSupport's current
	    /// culture.
	    /// </summary>
	    public BoldOclStackElement MakeLiteralFloat(BoldOclStackElement Float, int Offs) {
	        TBoldOclNumericLiteral fltlit;
	        BoldOclStackElement result;
	        string separatorChar_;
	        // The currency decimal separator is used as the culture's decimal mark for this
	        // conversion.
	        separatorChar_ = EcoSupport.CurrentCultureInfo.NumberFormat.CurrencyDecimalSeparator;
	        result = new BoldOclStackElement(Offs);
	        fltlit = new TBoldOclNumericLiteral();
	        try {
	            string s_ = Borland.Delphi.Units.System.AnsiString(((SSYaccStackElement)(Float)).lexeme().lexeme());
	            // For a culture whose separator is ",", the lexeme 3.5 becomes 3,5 before parsing,
	            // so the culture-specific parse reads it as three and a half.
	            if (Borland.Delphi.Units.System.CompareText(separatorChar_, ".") != 0) {
	                s_ = s_.Replace(".", separatorChar_);
	            }
	            // NumberStyles.Any also accepts signs, exponents, group separators and currency
	            // symbols in the rewritten text.
	            fltlit.FloatValue = double.Parse(s_, System.Globalization.NumberStyles.Any, EcoSupport.CurrentCultureInfo.NumberFormat);
	        } catch (FormatException E) {
	            Borland.Delphi.Units.System.ExceptObject = E;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeConversionError"), new object[] {
	                            Offs,
	                            ((SSYaccStackElement)(Float)).lexeme().lexeme(),
	                            "System.Double"}, EBoldOCLError.ErrorOptions.None);
	        } catch (ArgumentNullException E) {
	            Borland.Delphi.Units.System.ExceptObject = E;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeConversionError"), new object[] {
	                            Offs,
	                            ((SSYaccStackElement)(Float)).lexeme().lexeme(),
	                            "System.Double"}, EBoldOCLError.ErrorOptions.None);
	        } catch (OverflowException E) {
	            Borland.Delphi.Units.System.ExceptObject = E;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeConversionError"), new object[] {
	                            Offs,
	                            ((SSYaccStackElement)(Float)).lexeme().lexeme(),
	                            "System.Double"}, EBoldOCLError.ErrorOptions.None);
	        }
	        fltlit.Position = Offs;
	        result.Node = fltlit;
	        return result;
	    }
	    
	    /// <summary>
	    /// Packs a parameter name, an optional declared type and a parameter list into one element.
	    /// MakeOperation and MakeLoopVar read exactly these fields from their Params argument.
	    /// </summary>
	    public BoldOclStackElement MakeFeatureCall(BoldOclStackElement DeclaratorName, BoldOclStackElement DeclaratorType, BoldOclStackElement ParamList, int Offs) {
	        BoldOclStackElement Decl;
	        BoldOclStackElement result;
	        Decl = null;
	        if (DeclaratorName != null) {
	            Decl = MakeDeclarator(DeclaratorName, DeclaratorType, DeclaratorName.Offset);
	        }
	        result = new BoldOclStackElement(Offs);
	        if (Decl != null) {
	            result.Name = Decl.Name;
	            result.DeclaratorTypeList = Decl.DeclaratorTypeList;
	            result.SimpleTypeSpecifierIsEnum = Decl.SimpleTypeSpecifierIsEnum;
	            // The temporary declarator is freed once its name, type list and enum flag have
	            // been copied.
	            Borland.Delphi.TObjectHelper.Free(Decl);
	        }
	        // The parameter list is shared by reference, not copied, so a later RetrieveNodeList
	        // on this element drains the same ArrayList.
	        if (ParamList != null) {
	            result.List = ParamList.List;
	        }
	        return result;
	    }
	    
	    /// <summary>
	    /// Resolves a name used as a member. A two-part name whose first part is an enumeration
	    /// becomes a typed enum literal. A bare name without context, other than self, becomes a
	    /// type node. Anything else becomes a member access on the context, with optional
	    /// qualifiers.
	    /// </summary>
	    public BoldOclStackElement MakeMember(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, int Offs) {
	        ArrayList NameList;
	        BoldOclStackElement result;
	        TBoldOclTypedEnumLiteral tel;
	        int i;
	        int i1;
	        TBoldOclTypeNode node;
	        TBoldOclMember member;
	        result = new BoldOclStackElement(Offs);
	        NameList = ((ArrayList)(Name.List));
	        // For ["Color", "Red"], where Color is an enumeration, the literal named exactly Red
	        // (case-sensitive) is returned. If no literal matches, an invalid enum name error is
	        // raised. If the first part is not an enumeration, processing continues below.
	        if (NameList.Count == 2) {
	            string s1_ = (NameList[0] as BoldOclStackElement).Name.Replace("..", ".");
	            string s2_ = (NameList[1] as BoldOclStackElement).Name;
	            IClassifier cls_ = fTypeSystem.GetClassifierByName(s1_);
	            if (cls_ is IEnumerationType) {
	                IEnumerationType enm_ = ((IEnumerationType)(cls_));
	                int first = 0;
	                i = (enm_.Literals.Count - 1);
	                for (i1 = first; i1 <= i; i1++) {
	                    if (enm_.Literals[i1].Name.Equals(s2_)) {
	                        tel = new TBoldOclTypedEnumLiteral();
	                        tel.EnumType = enm_;
	                        tel.EnumValue = enm_.Literals[i1];
	                        tel.Position = Offs;
	                        result.Node = tel;
	                        return result;
	                    }
	                }
	                throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeInvalidEnumName"), new object[] {
	                                Offs,
	                                s1_,
	                                s2_}, EBoldOCLError.ErrorOptions.None);
	            }
	        }
	        // Without a context, "self" (matched case-insensitively) is treated as a member name,
	        // while any other name is taken as a type. A type name must be a single entry.
	        if ((Context == null) && (Borland.Delphi.Units.System.CompareText((NameList[0] as BoldOclStackElement).Name, "self") != 0)) {
	            if (NameList.Count != 1) {
	                throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeInvalidTypeNameName"), new object[] {
	                                Offs}, EBoldOCLError.ErrorOptions.None);
	            }
	            node = new TBoldOclTypeNode();
	            node.Position = Offs;
	            // ".." in the name is turned into "." before it is stored as the type name, just
	            // as it is for the enumeration lookup above.
	            node.typeName = (NameList[0] as BoldOclStackElement).Name.Replace("..", ".");
	            Name.List = null;
	            result.Node = node;
	            return result;
	        }
	        member = new TBoldOclMember();
	        member.Position = Offs;
	        // Qualifier nodes are drained into a new list only when qualifiers are present, so
	        // Qualifier stays unset otherwise.
	        if (Qual?.List != null) {
	            member.Qualifier = new TBoldOclNodeList();
	            RetrieveNodeList(Qual, member.Qualifier);
	        }
	        NameList = ((ArrayList)(Name.List));
	        if (NameList.Count != 1) {
	            Name.List = null;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeInvalidMemberName"), new object[] {
	                            Offs}, EBoldOCLError.ErrorOptions.None);
	        }
	        // The name list is detached in both this path and the error path above, after its
	        // single name has been read.
	        member.MemberName = (NameList[0] as BoldOclStackElement).Name;
	        Name.List = null;
	        // Without a context, as for a bare self, MemberOf stays unset.
	        if (Context != null) {
	            member.MemberOf = ((TBoldOclNode)(Context.Node));
	        }
	        result.Node = member;
	        return result;
	    }
	    
	    /// <summary>
	    /// Builds an operation call. Names matching an iterator keyword become an iteration node
	    /// with a loop variable; other names become a plain operation. Args[0] always holds the
	    /// receiver (null when there is no context), followed by the nodes from Params.List. Qual
	    /// and Time must not be null here, unlike Params, because their fields are read directly.
	    /// </summary>
	    public BoldOclStackElement MakeOperation(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, BoldOclStackElement Params, int Offs) {
	        BoldOclStackElement result;
	        TBoldOclOperation op;
	        TBoldOCLIteratorSpecifier it;
	        ArrayList NameList;
	        TBoldOclIteration iter;
	        result = new BoldOclStackElement(Offs);
	        it = TBoldOCLIteratorSpecifier.OclNoIterator;
	        NameList = ((ArrayList)(Name.List));
	        // The name is upper-cased with the invariant culture and then compared
	        // case-insensitively, so select, Select and SELECT all map to OclSelect.
	        string s_ = (NameList[0] as BoldOclStackElement).Name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
	        if (Borland.Delphi.Units.System.CompareText(s_, "SELECT") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclSelect;
	        } else if (Borland.Delphi.Units.System.CompareText(s_, "REJECT") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclReject;
	        } else if (Borland.Delphi.Units.System.CompareText(s_, "COLLECT") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclCollect;
	        } else if (Borland.Delphi.Units.System.CompareText(s_, "FORALL") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclForAll;
	        } else if (Borland.Delphi.Units.System.CompareText(s_, "EXISTS") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclExists;
	        } else if (Borland.Delphi.Units.System.CompareText(s_, "ITERATE") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclIterate;
	        } else if (Borland.Delphi.Units.System.CompareText(s_, "ORDERBY") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclOrderBy;
	        } else if (Borland.Delphi.Units.System.CompareText(s_, "ORDERGENERIC") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclOrderGeneric;
	        } else if (Borland.Delphi.Units.System.CompareText(s_, "ORDERDESCENDING") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclOrderDescending;
	        } else if (Borland.Delphi.Units.System.CompareText(s_, "UNIQUE") == 0) {
	            it = TBoldOCLIteratorSpecifier.OclUnique;
	        }
	        // The iteration node is also used as op for the shared steps below, so it gets the
	        // same checks, name and arguments as a plain operation.
	        if (it != TBoldOCLIteratorSpecifier.OclNoIterator) {
	            iter = new TBoldOclIteration();
	            iter.LoopVar = MakeLoopVar(Params);
	            iter.IteratorSpecifier = it;
	            iter.Position = Offs;
	            result.Node = iter;
	            op = iter;
	        } else {
	            op = new TBoldOclOperation();
	            op.IteratorSpecifier = it;
	            // A plain operation may not name a loop variable; a non-empty Params name is
	            // reported as an invalid loop variable, together with the operation name.
	            if ((Params != null) && (Borland.Delphi.Units.System.CompareText(Params.Name, "") != 0)) {
	                throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeInvalidLoopVariable"), new object[] {
	                                Offs,
	                                (NameList[0] as BoldOclStackElement).Name}, EBoldOCLError.ErrorOptions.None);
	            }
	            op.Position = Offs;
	            result.Node = op;
	        }
	        // Any qualifier list, even an empty one from MakeEmptyList, makes an operation call
	        // invalid.
	        if (Qual.List != null) {
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeInvalidQualifier"), new object[] {
	                            Offs}, EBoldOCLError.ErrorOptions.None);
	        }
	        // An operation call must not carry a time specifier; any non-empty Time name is
	        // rejected.
	        if (Borland.Delphi.Units.System.CompareText(Time.Name, "") != 0) {
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeInvalidTimeSpecifier"), new object[] {
	                            Offs}, EBoldOCLError.ErrorOptions.None);
	        }
	        if (NameList.Count != 1) {
	            Name.List = null;
	            throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:boeInvalidMemberName"), new object[] {
	                            Offs}, EBoldOCLError.ErrorOptions.None);
	        }
	        op.OperationName = (NameList[0] as BoldOclStackElement).Name;
	        Name.List = null;
	        // The receiver slot is always filled, with null for a call without a context, so
	        // parameters always start at index 1.
	        if (Context != null) {
	            op.Args.Add(((TBoldOclNode)(Context.Node)));
	        } else {
	            op.Args.Add(null);
	        }
	        // Params may be null, which adds no arguments; otherwise its list is drained and
	        // detached.
	        RetrieveNodeList(Params, op.Args);
	        return result;
	    }
	    
	    /// <summary>
	    /// Builds a let node. The binding gets only the variable's name, the bound value is stored
	    /// apart from the arguments, and the body expression is the only argument.
	    /// </summary>
	    public BoldOclStackElement MakeLet(BoldOclStackElement variable, BoldOclStackElement value, BoldOclStackElement expr, int Offs) {
	        TBoldOclLetOperation op;
	        BoldOclStackElement result;
	        result = new BoldOclStackElement(Offs);
	        op = new TBoldOclLetOperation();
	        op.Position = Offs;
	        op.variableBinding = new TBoldOclVariableBinding();
	        op.variableBinding.VariableName = variable.Name;
	        op.variableValue = ((TBoldOclNode)(value.Node));
	        op.Args.Add(((TBoldOclNode)(expr.Node)));
	        op.OperationName = "let";
	        result.Node = op;
	        return result;
	    }
	    
	    /// <summary>
	    /// Delphi object helpers: this method and those below forward to TObjectHelper, passing
	    /// either this instance or, for the static ones, the class factory cast to a class handle.
	    /// </summary>
	    public void Free() {
	        Borland.Delphi.TObjectHelper.Free(this);
	    }
	    
		[return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.ClassHandle))]
	    public Borland.Delphi.ClassHandle ClassType() {
	        return Borland.Delphi.TObjectHelper.ClassType(this);
	    }
	    
	    [TMethodAttribute(4u)]
	    public static string ClassName(TBoldOclParserCoreBackend.ParserCoreBackendFactory Self) {
	        return Borland.Delphi.TObjectHelper.ClassName(((Borland.Delphi.ClassHandle)(Self)));
	    }
	    
	    [TMethodAttribute(4u)]
	    public static bool ClassNameIs(TBoldOclParserCoreBackend.ParserCoreBackendFactory Self, [In()] string Name) {
	        return Borland.Delphi.TObjectHelper.ClassNameIs(((Borland.Delphi.ClassHandle)(Self)), Name);
	    }
	    
	    [TMethodAttribute(4u)]
		[return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.ClassHandle))]
	    public static Borland.Delphi.ClassHandle ClassParent(TBoldOclParserCoreBackend.ParserCoreBackendFactory Self) {
	        return Borland.Delphi.TObjectHelper.ClassParent(((Borland.Delphi.ClassHandle)(Self)));
	    }
	    
	    [TMethodAttribute(4u)]
	    public static System.Type ClassInfo(TBoldOclParserCoreBackend.ParserCoreBackendFactory Self) {
	        return Borland.Delphi.TObjectHelper.ClassInfo(((Borland.Delphi.ClassHandle)(Self)));
	    }
	    
	    [TMethodAttribute(4u)]
	    public static bool InheritsFrom(TBoldOclParserCoreBackend.ParserCoreBackendFactory Self, Borland.Delphi.ClassHandle AClass) {
	        return Borland.Delphi.TObjectHelper.InheritsFrom(((Borland.Delphi.ClassHandle)(Self)), AClass);
	    }
	    
	    [TMethodAttribute(4u)]
	    public static System.Reflection.MemberInfo MethodAddress(TBoldOclParserCoreBackend.ParserCoreBackendFactory Self, [In()] string AName) {
	        return Borland.Delphi.TObjectHelper.MethodAddress(((Borland.Delphi.ClassHandle)(Self)), AName);
	    }
	    
	    [TMethodAttribute(4u)]
	    public static string MethodName(TBoldOclParserCoreBackend.ParserCoreBackendFactory Self, System.Reflection.MemberInfo ACode) {
	        return Borland.Delphi.TObjectHelper.MethodName(((Borland.Delphi.ClassHandle)(Self)), ACode);
	    }
	    
	    /// <summary>
	    /// Looks up a field by name through TObjectHelper for this instance.
	    /// </summary>
	    public object FieldAddress([In()] string AName) {
	        return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
	    }
	    
	    /// <summary>
	    /// Dispatches a message object to this instance through TObjectHelper; the message is
	    /// passed by reference.
	    /// </summary>
	    public void Dispatch(ref object Message) {
	        Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
	    }
	    
	    /// <summary>
	    /// Returns operand i of the current root when it is an unparenthesized two-argument
	    /// operation with the same name (compared case-insensitively). Otherwise it returns null,
	    /// which Balance treats as a leaf of depth -1.
	    /// </summary>
	    private static TBoldOclOperation GetFlattenableOperand([In()] ref OclOperationRoot state, int i) {
	        TBoldOclOperation result;
	        TBoldOclOperation op;
	        result = null;
	        if (state.Root.Args[i] is TBoldOclOperation) {
	            op = ((TBoldOclOperation)(state.Root.Args[i]));
	            if ((Borland.Delphi.Units.System.CompareText(op.OperationName, state.Root.OperationName) == 0) 
	                        && (op.Args.Count() == 2) 
	                        && !op.ForceParenthesis) {
	                result = op;
	            }
	        }
	        return result;
	    }
	    
	    /// <summary>
	    /// Forces the class constructor of the associated unit type to run before this class is
	    /// first used, so that the unit's static setup is in place.
	    /// </summary>
	    static TBoldOclParserCoreBackend() {
	        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldOclParserCoreBackend).TypeHandle);
	    }
	}
}
