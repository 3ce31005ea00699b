/*
 * Parses OCL text by recursive descent. The lexer turns the text into lexemes that end in
 * EndOfText, and the methods below walk them with one shared cursor, calling the backend for each
 * rule they recognize. The backend's results are passed up and combined until Parse returns the
 * root node. Infix operators are resolved by binding level from the parser table. A stack of
 * open-parenthesis offsets lets an error at the end of the text point at the parenthesis left
 * unclosed.
 */
namespace Eco.Ocl.ParserCore
{
    using System.Collections.Generic;
    using Eco.Internal;
    using Eco.Internal.Units;

    /// <summary>
    /// The OCL parser: reads the lexemes of an expression by the grammar below and hands each rule
    /// to the backend, which builds the syntax tree.
    /// <code>
    /// expression  := 'let' name [':' path] '=' expression 'in' expression | infix
    /// infix       := unary { infixOp unary }            (levels from the parser table)
    /// unary       := '-' unary | 'not' unary | postfix
    /// postfix     := primary { ('.' | '->') featureCall }
    /// primary     := literal | '(' expression ')' | 'if' expression 'then' expression 'else' expression 'endif'
    ///              | kind '{' [ expression '..' expression | expression { ',' expression } ] '}' | featureCall
    /// featureCall := path ['@' name] ['[' expressions ']'] ['(' [name [':' path] '|'] [expressions] ')']
    /// path        := name { '::' name }
    /// </code>
    /// </summary>
    public class BoldOclParser
    {
        private readonly SSLex fLex;
        private readonly SSYaccTable fTable;
        private readonly IBoldOclParserCoreBackend fBackend;
        /// <summary>
        /// These are the lexemes of the current text and the cursor into them. Every method reads
        /// Current and moves fIndex past what it consumed. The list always ends with an EndOfText
        /// lexeme, which no method consumes, so Current stays in range.
        /// </summary>
        private List<SSLexLexeme> fTokens;
        private int fIndex;
        /// <summary>
        /// Holds the offsets of each '(' still open, innermost on top, for error messages.
        /// </summary>
        private readonly Stack<int> fOpenParentheses = new Stack<int>();

        /// <summary>A parser with its tables and the backend that builds the tree.</summary>
        public BoldOclParser(SSLexTable lexTable, SSYaccTable yaccTable, IBoldOclParserCoreBackend backend)
        {
            fLex = new SSLex(lexTable);
            fTable = yaccTable;
            fBackend = backend;
        }

        /// <summary>Parses an expression and returns the root node the backend built.</summary>
        public object Parse(string text)
        {
            fTokens = fLex.Scan(text);
            fIndex = 0;
            // Cleared here because a parse that threw leaves its pushed offsets behind.
            fOpenParentheses.Clear();
            BoldOclStackElement result = Expression();
            // A ')' left over after a complete expression has no opening partner, so it gets the
            // unmatched-parenthesis error at its own offset.
            if (IsSymbol(")"))
            {
                throw Error(BoldOclError.boeUnmatchedParentesis, Current.Offset);
            }
            if (Current.Token != SSLexTable.EndOfText)
            {
                throw SyntaxError();
            }
            return result.Node;
        }

        private SSLexLexeme Current
        {
            get { return fTokens[fIndex]; }
        }

        private string Text(int index)
        {
            return fTokens[index].ToString();
        }

        private bool IsSymbol(string symbol)
        {
            return Current.Token == BoldOclLexTable.Symbol && Text(fIndex) == symbol;
        }

        private bool IsKeyword(string word)
        {
            return Current.Token == BoldOclLexTable.Name && Text(fIndex) == word;
        }

        private bool IsName(int index)
        {
            // A name token counts as a name only when the table does not list it as a keyword, so
            // 'if', 'and' or 'div' never start a feature call.
            return fTokens[index].Token == BoldOclLexTable.Name && !fTable.IsKeyword(Text(index));
        }

        private bool IsSymbolAt(int index, string symbol)
        {
            return fTokens[index].Token == BoldOclLexTable.Symbol && Text(index) == symbol;
        }

        private BoldOclStackElement Terminal()
        {
            BoldOclStackElement result = new BoldOclStackElement(Current.Offset);
            result.setLexeme(Current);
            fIndex++;
            return result;
        }

        private void Expect(string symbol, bool isKeyword)
        {
            if (isKeyword ? !IsKeyword(symbol) : !IsSymbol(symbol))
            {
                throw SyntaxError();
            }
            fIndex++;
        }

        private BoldOclStackElement ExpectName()
        {
            if (!IsName(fIndex))
            {
                throw SyntaxError();
            }
            return Terminal();
        }

        private static EBoldOCLAbort Error(string key, params object[] args)
        {
            // The key carries its unit name before the first ':', and that prefix picks whether
            // the message is loaded from BoldOclConst or from BoldOclError.
            string unit = key.Substring(0, key.IndexOf(':'));
            System.Type unitType = unit.EndsWith("BoldOclConst") ? typeof(BoldOclConst) : typeof(BoldOclError);
            return new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(unitType, key), args, EBoldOCLError.ErrorOptions.None);
        }

        private EBoldOCLAbort SyntaxError()
        {
            // Running out of text inside parentheses is reported at the innermost '(' still open:
            // 'f(a, (b' points at the second one.
            if (Current.Token == SSLexTable.EndOfText && fOpenParentheses.Count > 0)
            {
                return Error(BoldOclError.boeUnmatchedParentesis, fOpenParentheses.Peek());
            }
            if (Current.Token == SSLexTable.EndOfText)
            {
                return Error(BoldOclConst.sExpressionNotComplete, Current.Offset);
            }
            return Error(BoldOclConst.sOclSyntaxError, Current.Offset, Text(fIndex));
        }

        private BoldOclStackElement MakeList(List<BoldOclStackElement> elements)
        {
            // The list is built from the back: the last element starts it and each earlier one is
            // pushed in front. So [a, b, c] becomes MakeList(c), then PushList(b), then
            // PushList(a), keeping source order. Every caller passes at least one element.
            BoldOclStackElement result = fBackend.MakeList(elements[elements.Count - 1], elements[elements.Count - 1].Offset);
            for (int i = elements.Count - 2; i >= 0; i--)
            {
                result = fBackend.PushList(elements[i], result, elements[i].Offset);
            }
            return result;
        }

        private BoldOclStackElement Expression()
        {
            // Without 'let', an expression is an infix chain starting at the lowest binding level,
            // 1.
            if (!IsKeyword("let"))
            {
                return Infix(1);
            }
            int pos = Current.Offset;
            fIndex++;
            BoldOclStackElement name = ExpectName();
            BoldOclStackElement type = null;
            if (IsSymbol(":"))
            {
                fIndex++;
                type = fBackend.MakeSimplePath(Path(), name.Offset);
            }
            Expect("=", false);
            BoldOclStackElement value = Expression();
            Expect("in", true);
            // The body is a full expression, so a let reaches as far right as the text allows.
            BoldOclStackElement body = Expression();
            return fBackend.MakeLet(fBackend.MakeDeclarator(name, type, name.Offset), value, body, pos);
        }

        private BoldOclStackElement Infix(int minLevel)
        {
            BoldOclStackElement left = Unary();
            while (true)
            {
                int token = Current.Token;
                string op = Text(fIndex);
                // Only symbol and name tokens can be operators, so 'and' is found as a name while
                // a string literal 'and' is not. At EndOfText the empty text has level 0, which
                // ends the chain.
                int level = token == BoldOclLexTable.Symbol || token == BoldOclLexTable.Name ? fTable.InfixLevel(op) : 0;
                // A token below minLevel belongs to an outer call, which takes it up.
                if (level == 0 || level < minLevel)
                {
                    return left;
                }
                int pos = Current.Offset;
                fIndex++;
                // The right operand takes only operators that bind tighter, so equal levels stay
                // in this loop and associate to the left. In a - b - c, Infix(6) stops at the
                // second '-' (level 5), giving (a - b) - c. In a + b * c it takes '*' (level 6),
                // giving a + (b * c).
                BoldOclStackElement right = Infix(level + 1);
                left = fBackend.Make2Operation(op, left, right, pos);
            }
        }

        private BoldOclStackElement Unary()
        {
            int pos = Current.Offset;
            // A prefix operator applies to a whole postfix chain, so -a.b negates a.b. It binds
            // tighter than any infix operator.
            if (IsSymbol("-"))
            {
                fIndex++;
                return fBackend.MakeUnaryMinus("-", Unary(), pos);
            }
            if (IsKeyword("not"))
            {
                fIndex++;
                return fBackend.Make1Operation("not", Unary(), pos);
            }
            BoldOclStackElement result = Primary();
            // Each '.' or '->' passes the result so far to FeatureCall as its context; both
            // separators take the same path.
            while (IsSymbol(".") || IsSymbol("->"))
            {
                fIndex++;
                result = FeatureCall(result);
            }
            return result;
        }

        private BoldOclStackElement Primary()
        {
            int pos = Current.Offset;
            switch (Current.Token)
            {
                case BoldOclLexTable.String:
                    return fBackend.MakeLiteralString(Terminal(), pos);
                case BoldOclLexTable.Int:
                    return fBackend.MakeLiteralInt(Terminal(), pos);
                case BoldOclLexTable.Float:
                    return fBackend.MakeLiteralFloat(Terminal(), pos);
                case BoldOclLexTable.Date:
                    return fBackend.MakeLiteralDate(Terminal(), pos);
                case BoldOclLexTable.DateTime:
                    return fBackend.MakeLiteralDateTime(Terminal(), pos);
                case BoldOclLexTable.Time:
                    return fBackend.MakeLiteralTime(Terminal(), pos);
                case BoldOclLexTable.EnumLiteral:
                    return fBackend.MakeLiteralName(Terminal(), pos);
            }
            if (IsSymbol("("))
            {
                fIndex++;
                // The offset is kept until ')' is read, so that running out of text inside can be
                // reported at this '('.
                fOpenParentheses.Push(pos);
                BoldOclStackElement inner = Expression();
                Expect(")", false);
                fOpenParentheses.Pop();
                return fBackend.ForceParenthesis(inner);
            }
            if (IsKeyword("if"))
            {
                fIndex++;
                BoldOclStackElement condition = Expression();
                Expect("then", true);
                BoldOclStackElement whenTrue = Expression();
                Expect("else", true);
                BoldOclStackElement whenFalse = Expression();
                Expect("endif", true);
                return fBackend.Make3Operation("if", condition, whenTrue, whenFalse, pos);
            }
            // A name directly followed by '{' is read as a collection literal before the plain
            // feature-call case. The lookahead is in range because a name is never the final
            // lexeme.
            if (IsName(fIndex) && IsSymbolAt(fIndex + 1, "{"))
            {
                return CollectionLiteral();
            }
            if (IsName(fIndex))
            {
                return FeatureCall(null);
            }
            // Anything else, such as a keyword, an operator symbol or the end of the text, cannot
            // start an operand.
            throw SyntaxError();
        }

        private BoldOclStackElement CollectionLiteral()
        {
            int pos = Current.Offset;
            CollectionKind kind;
            // Only Set, Bag and Sequence are kinds; any other name before '{' is a syntax error.
            switch (Text(fIndex))
            {
                case "Set":
                    kind = CollectionKind.SetKind;
                    break;
                case "Bag":
                    kind = CollectionKind.BagKind;
                    break;
                case "Sequence":
                    kind = CollectionKind.SequenceKind;
                    break;
                default:
                    throw SyntaxError();
            }
            BoldOclStackElement collection = fBackend.MakeCollectionKind(kind, pos);
            // Skips the kind name and the '{' that Primary already checked.
            fIndex += 2;
            BoldOclStackElement items;
            if (IsSymbol("}"))
            {
                items = fBackend.MakeEmptyList();
            }
            else
            {
                BoldOclStackElement first = Expression();
                // After the first element, '..' makes a range of exactly two expressions;
                // otherwise the elements form a comma list.
                if (IsSymbol(".."))
                {
                    fIndex++;
                    items = fBackend.MakeRange(first, Expression(), first.Offset);
                }
                else
                {
                    items = ExpressionList(first);
                }
            }
            Expect("}", false);
            return fBackend.MakeLiteralCollection(collection, items, pos);
        }

        private BoldOclStackElement ExpressionList(BoldOclStackElement first)
        {
            List<BoldOclStackElement> elements = new List<BoldOclStackElement> { first };
            while (IsSymbol(","))
            {
                fIndex++;
                elements.Add(Expression());
            }
            return MakeList(elements);
        }

        private BoldOclStackElement Path()
        {
            List<BoldOclStackElement> names = new List<BoldOclStackElement>();
            while (true)
            {
                int pos = Current.Offset;
                // Each segment becomes a name at its own offset, so A::B::c yields three names in
                // source order.
                names.Add(fBackend.MakeName(ExpectName(), pos));
                if (!IsSymbol("::"))
                {
                    return MakeList(names);
                }
                fIndex++;
            }
        }

        private BoldOclStackElement FeatureCall(BoldOclStackElement context)
        {
            int pos = Current.Offset;
            BoldOclStackElement name = Path();
            // Time and qualifier default to bare elements at the call's offset rather than null.
            BoldOclStackElement time = new BoldOclStackElement(pos);
            if (IsSymbol("@"))
            {
                int timePos = Current.Offset;
                fIndex++;
                // Takes the offset of the '@' itself, read before the cursor moves past it.
                time = fBackend.MakeTimeExpression(fBackend.MakeName(ExpectName(), timePos), timePos);
            }
            BoldOclStackElement qualifier = new BoldOclStackElement(pos);
            if (IsSymbol("["))
            {
                fIndex++;
                qualifier = ExpressionList(Expression());
                Expect("]", false);
            }
            // Without '(' the call is a member access; with it, the call is an operation whose
            // parameters CallParameters reads.
            if (!IsSymbol("("))
            {
                return fBackend.MakeMember(context, name, time, qualifier, pos);
            }
            return fBackend.MakeOperation(context, name, time, qualifier, CallParameters(), pos);
        }

        private BoldOclStackElement CallParameters()
        {
            int pos = Current.Offset;
            fIndex++;
            fOpenParentheses.Push(pos);
            BoldOclStackElement declaratorName = null;
            BoldOclStackElement declaratorType = null;
            // A two-token lookahead tells a loop variable from an argument. In select(x | x > 0)
            // or select(x : T | ...) the name before '|' or ':' is a declarator, while select(x >
            // 0) starts straight with arguments.
            if (IsName(fIndex) && (IsSymbolAt(fIndex + 1, "|") || IsSymbolAt(fIndex + 1, ":")))
            {
                declaratorName = Terminal();
                if (IsSymbol(":"))
                {
                    fIndex++;
                    declaratorType = fBackend.MakeSimplePath(Path(), declaratorName.Offset);
                }
                Expect("|", false);
            }
            // '()' and a declarator followed at once by ')' both give an empty argument list.
            BoldOclStackElement arguments = IsSymbol(")") ? fBackend.MakeEmptyList() : ExpressionList(Expression());
            Expect(")", false);
            fOpenParentheses.Pop();
            return fBackend.MakeFeatureCall(declaratorName, declaratorType, arguments, pos);
        }
    }
}
