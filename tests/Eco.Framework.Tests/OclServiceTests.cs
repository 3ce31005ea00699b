/*
 * Sets up a type system with simple types for bool, int, double, string, DateTime and TimeSpan
 * plus the standard converters, and wraps it in a TBoldOclService. xUnit builds a new instance for
 * each test, so each test gets its own setup. TypeOf asks the service for an expression's static
 * type, and Value evaluates an expression and unwraps the result. The tests check result
 * classifiers, error keys and positions, and computed values for arithmetic, collections, strings,
 * let, if and nil.
 */
namespace Eco.Framework.Tests
{
    using System;
    using Eco.Internal;
    using Eco.Internal.Units;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>Expressions are parsed and type-checked through the OCL service's entry.</summary>
    public class OclServiceTests
    {
        private readonly EcoTypeSystem model = new EcoTypeSystem("Model");
        private readonly TBoldOclService service;

        public OclServiceTests()
        {
            // Registering these CLR types first gives the service classifiers to return for
            // literals and results. GetClassifierByType later returns those same instances, which
            // is what lets the type tests compare with Assert.Same.
            foreach (Type type in new[] { typeof(bool), typeof(int), typeof(double), typeof(string), typeof(DateTime), typeof(TimeSpan) })
            {
                model.GetEnsuredSimpleType(type);
            }
            StdTypeConverterInstaller.Install(model);
            service = new TBoldOclService(model);
        }

        /// <summary>
        /// The null argument supplies no context type, and true makes failures throw. Passing false
        /// for the same bad text returns null instead, as the last assertion of the error test
        /// shows.
        /// </summary>
        private IClassifier TypeOf(string ocl)
        {
            return service.ExpressionType(ocl, null, true);
        }

        [Fact]
        public void ExpressionTypesFollowOperationsIteratorsLetAndIf()
        {
            IClassifier integer = model.GetClassifierByType(typeof(int));
            // Assert.Same checks identity, so the result must be the very classifier registered
            // for int.
            Assert.Same(integer, TypeOf("1 + 2 * 3"));
            Assert.Same(model.GetClassifierByType(typeof(string)), TypeOf("'a' + 'b'"));
            Assert.Same(model.GetClassifierByType(typeof(bool)), TypeOf("1 < 2 and not (2 = 3)"));
            // size yields int whatever the element type of the selected sequence is.
            Assert.Same(integer, TypeOf("Sequence{1, 2, 3}->select(x | x > 1)->size()"));
            Assert.Same(model.GetClassifierByType(typeof(double)), TypeOf("if 1 < 2 then 1.5 else 2.5 endif"));
            Assert.Same(integer, TypeOf("let x = 2 in x * x"));
            Assert.Same(model.GetClassifierByType(typeof(DateTime)), TypeOf("#2004-02-28#"));
        }

        [Fact]
        public void TypeAndSyntaxErrorsAreReportedWithTheirPosition()
        {
            // Adding a string to an int finds no overload. Position 2 is the + sign, and the error
            // also carries the full OCL text.
            var typeError = Assert.ThrowsAny<EBoldOCLError>(() => TypeOf("1 + 'a'"));
            Assert.Equal(BoldOclError.boeNoOverloadWithTheseParameterTypes, typeError.Message);
            Assert.Equal(2, typeError.Position);
            Assert.Equal("1 + 'a'", typeError.OCL);

            // An undeclared name is reported at its own index, 4 for y.
            var unknown = Assert.ThrowsAny<EBoldOCLError>(() => TypeOf("1 + y"));
            Assert.Equal(BoldOclError.boeUnknownVariable, unknown.Message);
            Assert.Equal(4, unknown.Position);

            // For an unclosed group, the reported position is 0, the opening parenthesis.
            var syntax = Assert.Throws<EBoldOCLAbort>(() => TypeOf("(1 + 2"));
            Assert.Equal(BoldOclError.boeUnmatchedParentesis, syntax.Message);
            Assert.Equal(0, syntax.Position);
            Assert.Null(service.ExpressionType("(1 + 2", null, false));
        }

        private object Value(string ocl)
        {
            // AsObject unwraps the evaluated element to a plain CLR value, so results compare with
            // ordinary literals.
            return service.Evaluate(ocl).AsObject;
        }

        [Fact]
        public void ExpressionsOnValuesEvaluate()
        {
            Assert.Equal(7, Value("1 + 2 * 3"));
            Assert.Equal(-1, Value("1 - 2"));
            // / on two integers gives 2.5, a floating result rather than integer division.
            Assert.Equal(2.5, Value("5 / 2"));
            Assert.Equal(true, Value("(1 < 2) and not (2 = 3) and ('b' > 'a')"));
            // The Set drops the duplicate 2, leaving three elements.
            Assert.Equal(3, Value("Set{1, 2, 2, 3}->size()"));
            Assert.Equal(2, Value("Sequence{1..5}->select(x | x > 3)->size()"));
            Assert.Equal(1, Value("Sequence{3, 1, 2}->orderBy(x | x)->first()"));
            Assert.Equal(30, Value("Sequence{1, 2, 3}->collect(x | x * 10)->last()"));
            Assert.Equal(true, Value("Sequence{1..5}->forAll(x | x > 0) and Sequence{1..5}->exists(x | x = 3)"));
            // subString(2, 3) on 'abc' gives bc, so indexes are 1-based and the end is inclusive;
            // ToUpper then gives BC.
            Assert.Equal("BC", Value("let s = 'abc' in s.subString(2, 3).ToUpper()"));
            Assert.Equal("two", Value("if 2 > 1 then 'two' else 'one' endif"));
            Assert.Equal(true, Value("nil.isNull()"));
            // sum and maxValue are accepted without parentheses; 1..5 sums to 15.
            Assert.Equal(15, Value("Sequence{1..5}->sum"));
            Assert.Equal(4.5, Value("Sequence{1.5, 3.0}->sum()"));
            Assert.Equal(5, Value("Sequence{3, 5, 1}->maxValue"));
        }

        [Fact]
        public void CollectionAndStringOperationsEvaluate()
        {
            Assert.Equal(-3, Value("-(1 + 2)"));
            // pad(4, '*') fills on the left up to length 4, so ab becomes **ab.
            Assert.Equal("**ab", Value("'ab'.pad(4, '*')"));
            // % matches any run of characters and _ matches exactly one: H, then el through %,
            // then l, then o through _.
            Assert.Equal(true, Value("'Hello'.sqlLike('H%l_')"));
            Assert.Equal(4, Value("Sequence{1, 2, 3}->including(4)->size"));
            Assert.Equal(false, Value("Sequence{1, 2, 3}->excluding(2)->includes(2)"));
            // union keeps the repeated 2 for sequences, so 2 + 1 elements give 3.
            Assert.Equal(3, Value("Sequence{1, 2}->union(Sequence{2})->size"));
            // indexOf and at are 1-based, so 6 is at index 2 and at(3) gives 7. at0 is 0-based:
            // after descending order gives 7, 6, 5, at0(1) gives 6.
            Assert.Equal(2, Value("Sequence{5, 6, 7}->indexOf(6)"));
            Assert.Equal(7, Value("Sequence{5, 6, 7}->at(3)"));
            Assert.Equal(6, Value("Sequence{7, 5, 6}->orderDescending(x | x)->at0(1)"));
            Assert.Equal(12, Value("'12'.strToInt()"));
            // format fills {0} and {1} in argument order and renders the integer 1 as text.
            Assert.Equal("a-1", Value("'{0}-{1}'.format('a', 1)"));
        }
    }
}
