namespace Eco.Ocl.ParserCore
{
    /// <summary>
    /// The semantic actions of the OCL grammar: the parser calls one of these for each rule it
    /// reduces and passes the stack elements of the rule's symbols; Offs is the rule's character
    /// offset in the text.
    /// </summary>
    public interface IBoldOclParserCoreBackend
    {
        /// <summary>Starts a list with one element.</summary>
        BoldOclStackElement MakeList(BoldOclStackElement First, int Offs);

        /// <summary>Puts an element in front of a list.</summary>
        BoldOclStackElement PushList(BoldOclStackElement First, BoldOclStackElement List, int Offs);

        /// <summary>An empty list.</summary>
        BoldOclStackElement MakeEmptyList();

        /// <summary>Marks a parenthesized expression.</summary>
        BoldOclStackElement ForceParenthesis(BoldOclStackElement arg);

        /// <summary>A prefix operation with one argument.</summary>
        BoldOclStackElement Make1Operation(string OpName, BoldOclStackElement arg1, int Offs);

        /// <summary>An infix operation.</summary>
        BoldOclStackElement Make2Operation(string OpName, BoldOclStackElement arg1, BoldOclStackElement arg2, int Offs);

        /// <summary>An operation with three arguments (if-then-else).</summary>
        BoldOclStackElement Make3Operation(string OpName, BoldOclStackElement arg1, BoldOclStackElement arg2, BoldOclStackElement arg3, int Offs);

        /// <summary>A unary minus.</summary>
        BoldOclStackElement MakeUnaryMinus(string OpName, BoldOclStackElement arg1, int Offs);

        /// <summary>The kind of a collection literal.</summary>
        BoldOclStackElement MakeCollectionKind(CollectionKind Kind, int Offs);

        /// <summary>A time expression (@pre).</summary>
        BoldOclStackElement MakeTimeExpression(BoldOclStackElement Kind, int Offs);

        /// <summary>A name from a name token.</summary>
        BoldOclStackElement MakeName(BoldOclStackElement Name, int Offs);

        /// <summary>A declarator: a variable name with an optional type.</summary>
        BoldOclStackElement MakeDeclarator(BoldOclStackElement VarName, BoldOclStackElement VarType, int Offs);

        /// <summary>A range start..stop.</summary>
        BoldOclStackElement MakeRange(BoldOclStackElement Start, BoldOclStackElement Stop, int Offs);

        /// <summary>A collection literal from its kind and its element list or range.</summary>
        BoldOclStackElement MakeLiteralCollection(BoldOclStackElement CollectionType, BoldOclStackElement ExprListOrRange, int Offs);

        /// <summary>An enumeration type written as a literal list.</summary>
        BoldOclStackElement MakeSimpleEnumType(BoldOclStackElement Enumeration, int Offs);

        /// <summary>A type given by a path name.</summary>
        BoldOclStackElement MakeSimplePath(BoldOclStackElement Path, int Offs);

        /// <summary>An enumeration literal #name.</summary>
        BoldOclStackElement MakeLiteralName(BoldOclStackElement Name, int Offs);

        /// <summary>A string literal.</summary>
        BoldOclStackElement MakeLiteralString(BoldOclStackElement Str, int Offs);

        /// <summary>An integer literal.</summary>
        BoldOclStackElement MakeLiteralInt(BoldOclStackElement Int, int Offs);

        /// <summary>A date literal.</summary>
        BoldOclStackElement MakeLiteralDate(BoldOclStackElement Date, int Offs);

        /// <summary>A date and time literal.</summary>
        BoldOclStackElement MakeLiteralDateTime(BoldOclStackElement DateTime, int Offs);

        /// <summary>A time literal.</summary>
        BoldOclStackElement MakeLiteralTime(BoldOclStackElement Time, int Offs);

        /// <summary>A real literal.</summary>
        BoldOclStackElement MakeLiteralFloat(BoldOclStackElement Float, int Offs);

        /// <summary>The parameters of a call: an optional loop variable and the arguments.</summary>
        BoldOclStackElement MakeFeatureCall(BoldOclStackElement DeclaratorName, BoldOclStackElement DeclaratorType, BoldOclStackElement ParamList, int Offs);

        /// <summary>A member, a type name or an enumeration literal Type::literal.</summary>
        BoldOclStackElement MakeMember(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, int Offs);

        /// <summary>An operation or iterator call.</summary>
        BoldOclStackElement MakeOperation(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, BoldOclStackElement Params, int Offs);

        /// <summary>let variable = value in expr.</summary>
        BoldOclStackElement MakeLet(BoldOclStackElement variable, BoldOclStackElement value, BoldOclStackElement expr, int Offs);
    }
}
