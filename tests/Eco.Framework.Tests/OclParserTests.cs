/*
 * Parses OCL strings with BoldOclParser, using the lexer and parser tables and a
 * TBoldOclParserCoreBackend, then walks the returned TBoldOclNode tree with xUnit assertions.
 * Parse builds a fresh backend and type system on each call, so no state is shared between tests.
 * Op checks a node's runtime type and operation name in one step and returns the typed node for
 * further descent. The tests cover navigation and iterator nesting, let and if forms, literal
 * decoding, operator precedence and grouping, and the exceptions raised for malformed text.
 */
namespace Eco.Framework.Tests
{
    using System;
    using Eco.Internal;
    using Eco.Internal.Units;
    using Eco.Ocl.ParserCore;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>OCL text is parsed through the parser core into the backend's syntax tree.</summary>
    public class OclParserTests
    {
        /// <summary>
        /// Each call makes a new backend over a new type system with no classes added. The cast
        /// means a root of another node type fails with InvalidCastException rather than with an
        /// assertion.
        /// </summary>
        private static TBoldOclNode Parse(string ocl)
        {
            var backend = new TBoldOclParserCoreBackend(new EcoTypeSystem("Model"));
            return (TBoldOclNode)new BoldOclParser(new BoldOclLexTable(), new BoldOclYaccTable(), backend).Parse(ocl);
        }

        /// <summary>
        /// IsAssignableFrom accepts T or any subclass, so Op&lt;TBoldOclOperation&gt; also matches
        /// iteration and let nodes; the name check is what tells them apart.
        /// </summary>
        private static T Op<T>(TBoldOclNode node, string name) where T : TBoldOclOperation
        {
            var op = Assert.IsAssignableFrom<T>(node);
            Assert.Equal(name, op.OperationName);
            return op;
        }

        [Fact]
        public void NavigationAndIteratorsBuildMembersAndIterations()
        {
            // Arrow calls nest outward, so the last call, size, is the root. Its single argument
            // is the select, whose first argument is the source collection and whose second is the
            // body.
            var size = Op<TBoldOclOperation>(Parse("self.employees->select(e | e.age > 30)->size()"), "size");
            Assert.Equal(1, size.Args.Count());
            var select = Op<TBoldOclIteration>(size.Args[0], "select");
            Assert.Equal(TBoldOCLIteratorSpecifier.OclSelect, select.IteratorSpecifier);
            Assert.Equal("e", select.LoopVar.VariableName);
            var employees = Assert.IsType<TBoldOclMember>(select.Args[0]);
            Assert.Equal("employees", employees.MemberName);
            Assert.Equal("self", Assert.IsType<TBoldOclMember>(employees.MemberOf).MemberName);
            var greater = Op<TBoldOclOperation>(select.Args[1], ">");
            var age = Assert.IsType<TBoldOclMember>(greater.Args[0]);
            // Inside the body, the loop variable e appears as a type node named e rather than as a
            // member, so age's owner is checked through typeName.
            Assert.Equal("e", Assert.IsType<TBoldOclTypeNode>(age.MemberOf).typeName);
            Assert.Equal(30, Assert.IsType<TBoldOclIntLiteral>(greater.Args[1]).IntValue);

            // A call with no iterator still records OclNoIterator, and the receiver Person becomes
            // argument 0 as a type node.
            var plain = Op<TBoldOclOperation>(Parse("Person.allInstances()"), "allInstances");
            Assert.Equal(TBoldOCLIteratorSpecifier.OclNoIterator, plain.IteratorSpecifier);
            Assert.Equal("Person", Assert.IsType<TBoldOclTypeNode>(plain.Args[0]).typeName);
        }

        [Fact]
        public void LetAndIfTakeTheirParts()
        {
            // let is an operation whose binding and bound value sit in their own fields; its body
            // is Args[0], here the whole if expression.
            var let = Op<TBoldOclLetOperation>(Parse("let x = 2 in if x > 1 then 'a' else 'b' endif"), "let");
            Assert.Equal("x", let.variableBinding.VariableName);
            Assert.Equal(2, Assert.IsType<TBoldOclIntLiteral>(let.variableValue).IntValue);
            var ifOp = Op<TBoldOclOperation>(let.Args[0], "if");
            // if carries exactly three arguments in order: condition, then-branch, else-branch.
            Assert.Equal(3, ifOp.Args.Count());
            Op<TBoldOclOperation>(ifOp.Args[0], ">");
            Assert.Equal("a", Assert.IsType<TBoldOclStrLiteral>(ifOp.Args[1]).StrValue);
            Assert.Equal("b", Assert.IsType<TBoldOclStrLiteral>(ifOp.Args[2]).StrValue);
        }

        [Fact]
        public void LiteralsKeepTheirValues()
        {
            // For 1..3, IsRange is set and the upper bound 3 is held in RangeStop.
            var range = Assert.IsType<TBoldOClCollectionLiteral>(Parse("Sequence{1..3}"));
            Assert.Equal(TBOCollectionKind.OclSequence, range.CollectionKind);
            Assert.True(range.IsRange);
            Assert.Equal(3, Assert.IsType<TBoldOclIntLiteral>(range.RangeStop).IntValue);

            // A verbatim string is used so the backslash reaches the parser, and 'it\'s' decodes
            // to it's. Hash-delimited literals are told apart by their content: a bare name
            // becomes a named enum literal, a date with or without a time becomes a date literal,
            // and a time alone becomes a time literal.
            var set = Assert.IsType<TBoldOClCollectionLiteral>(Parse(@"Set{1.5, 'it\'s', #red, #2004-02-28#, #2004-02-28 13:45#, #12:30#}"));
            Assert.Equal(TBOCollectionKind.OclSet, set.CollectionKind);
            Assert.Equal(6, set.Elements.Count());
            Assert.Equal(1.5, Assert.IsType<TBoldOclNumericLiteral>(set.Elements[0]).FloatValue);
            Assert.Equal("it's", Assert.IsType<TBoldOclStrLiteral>(set.Elements[1]).StrValue);
            Assert.Equal("red", Assert.IsType<TBoldOclNamedEnumLiteral>(set.Elements[2]).Name);
            Assert.Equal(new DateTime(2004, 2, 28), Assert.IsType<TBoldOclDateLiteral>(set.Elements[3]).DateValue);
            Assert.Equal(new DateTime(2004, 2, 28, 13, 45, 0), Assert.IsType<TBoldOclDateLiteral>(set.Elements[4]).DateValue);
            Assert.Equal(new TimeSpan(12, 30, 0), Assert.IsType<TBoldOclTimeLiteral>(set.Elements[5]).TimeValue);
        }

        [Fact]
        public void InfixOperatorsBindByLevelAndAssociativeChainsAreBalanced()
        {
            // Trace: * binds tighter than +, + tighter than =, and = tighter than and, giving
            // and(=(+(1, *(2, 3)), 7), not(false)).
            var and = Op<TBoldOclOperation>(Parse("1 + 2 * 3 = 7 and not false"), "and");
            var equal = Op<TBoldOclOperation>(and.Args[0], "=");
            var plus = Op<TBoldOclOperation>(equal.Args[0], "+");
            Op<TBoldOclOperation>(plus.Args[1], "*");
            Op<TBoldOclOperation>(and.Args[1], "not");

            // Subtraction groups to the left, as (1 - 2) - 3, so the right argument is the literal
            // 3.
            var minus = Op<TBoldOclOperation>(Parse("1 - 2 - 3"), "-");
            Op<TBoldOclOperation>(minus.Args[0], "-");
            Assert.Equal(3, Assert.IsType<TBoldOclIntLiteral>(minus.Args[1]).IntValue);

            // A chain of four + is balanced rather than left-leaning. The root's left child is
            // +(1, 2) and its right child is +(3, 4), whose first argument is 3.
            var sum = Op<TBoldOclOperation>(Parse("1 + 2 + 3 + 4"), "+");
            Assert.Equal(2, Op<TBoldOclOperation>(sum.Args[0], "+").Args.Count());
            Assert.Equal(3, Assert.IsType<TBoldOclIntLiteral>(Op<TBoldOclOperation>(sum.Args[1], "+").Args[0]).IntValue);

            // Unary minus is named unary- to keep it apart from binary -, and the parenthesised
            // operand keeps ForceParenthesis set.
            var unary = Op<TBoldOclOperation>(Parse("-(1 + 2)"), "unary-");
            Assert.True(Op<TBoldOclOperation>(unary.Args[0], "+").ForceParenthesis);
        }

        [Fact]
        public void SyntaxErrorsCarryTheirKeyAndPosition()
        {
            // Position 15 is the index of the opening parenthesis after size, the last character
            // of the 16-character text.
            var unmatched = Assert.Throws<EBoldOCLAbort>(() => Parse("self.name->size("));
            Assert.Equal(BoldOclError.boeUnmatchedParentesis, unmatched.Message);
            Assert.Equal(15, unmatched.Position);

            // ThrowsAny accepts any EBoldOCLError subclass, because the exact exception type for
            // an operator in operand position is not pinned. Position 4 is the stray *.
            var misplaced = Assert.ThrowsAny<EBoldOCLError>(() => Parse("1 + * 2"));
            Assert.Equal(BoldOclConst.sOclSyntaxError, misplaced.Message);
            Assert.Equal(4, misplaced.Position);

            // Position 8 is the quote that opens the unterminated 'd.
            var quote = Assert.Throws<EBoldOCLAbort>(() => Parse("'abc' + 'd"));
            Assert.Equal(BoldOclError.boeUnterminatedQuote, quote.Message);
            Assert.Equal(8, quote.Position);
            // Text that ends right after an operator aborts with the incomplete-expression
            // message; no position is checked here.
            Assert.Equal(BoldOclConst.sExpressionNotComplete, Assert.Throws<EBoldOCLAbort>(() => Parse("1 +")).Message);
        }
    }
}
