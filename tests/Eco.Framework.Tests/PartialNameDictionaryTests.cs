/*
 * Checks PartialNameDictionary lookups. A full dotted name must match exactly, while a partial
 * name matches a trailing run of segments regardless of case, and yields null when more than one
 * installed name ends that way.
 */
namespace Eco.Framework.Tests
{
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>State machine vertices and regions are found by full or trailing partial name.</summary>
    public class PartialNameDictionaryTests
    {
        [Fact]
        public void TrailingPartFindsTheOnlyMatchAndRefusesAmbiguousOnes()
        {
            var dictionary = new PartialNameDictionary();
            object open = new object();
            object closedTop = new object();
            object closedInner = new object();
            dictionary.Install("Door.Top.Open", open);
            dictionary.Install("Door.Top.Closed", closedTop);
            dictionary.Install("Door.Top.Closed.Inner.Closed", closedInner);

            Assert.Same(open, dictionary.ElementByPartialName("Open"));
            Assert.Same(open, dictionary.ElementByPartialName("top.open"));
            // Closed ends both Door.Top.Closed and the inner path, so the lookup is ambiguous and
            // returns null; adding Inner. narrows it to one match.
            Assert.Null(dictionary.ElementByPartialName("Closed"));
            Assert.Same(closedInner, dictionary.ElementByPartialName("Inner.Closed"));
            Assert.Same(closedTop, dictionary.ElementByFullName("Door.Top.Closed"));
            // Full-name lookup needs the whole path, so a trailing part alone finds nothing.
            Assert.Null(dictionary.ElementByFullName("Top.Closed"));
        }
    }
}
