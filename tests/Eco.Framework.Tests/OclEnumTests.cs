/*
 * Registers the nested Color enum in an otherwise empty model and checks that the OCL service
 * reads Color::Green with the enumeration's type and the matching enum value. It also checks that
 * two literals compare, and that a name the enum lacks is refused.
 */
namespace Eco.Framework.Tests
{
    using Eco.Internal;
    using Eco.Internal.Units;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>Enum literals are read against the model's enumeration types.</summary>
    public class OclEnumTests
    {
        /// <summary>
        /// MemoryMapperTests also uses this enum, as the Cover values of stored books.
        /// </summary>
        public enum Color
        {
            Red,
            Green,
        }

        [Fact]
        public void EnumLiteralsHaveTheirTypeAndValue()
        {
            var model = new EcoTypeSystem("Model");
            // Registers bool, which the comparison test below evaluates to.
            model.GetEnsuredSimpleType(typeof(bool));
            var color = (IEnumerationType)model.GetEnsuredSimpleType(typeof(Color));
            var service = new TBoldOclService(model);

            // Literals keep the order of the enum declaration: Red, then Green.
            Assert.Equal(new[] { "Red", "Green" }, new[] { color.Literals[0].Name, color.Literals[1].Name });
            Assert.Same(color, service.ExpressionType("Color::Green", null, true));
            Assert.Equal(Color.Green, service.Evaluate("Color::Green").AsObject);
            Assert.Equal(false, service.Evaluate("Color::Green = Color::Red").AsObject);
            // Blue is not a literal of Color, so type checking aborts with the invalid-enum-name
            // error as its message.
            var unknown = Assert.Throws<EBoldOCLAbort>(() => service.ExpressionType("Color::Blue", null, true));
            Assert.Equal(BoldOclError.boeInvalidEnumName, unknown.Message);
        }
    }
}
