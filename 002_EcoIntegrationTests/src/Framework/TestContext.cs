/*
 * Holds the TestRunner and TestLogger of one test run, fixed when constructed.
 */
namespace Eco.IntegrationTests.Framework;
public class TestContext
{
    public TestRunner TestRunner { get; }

    public TestLogger TestLogger { get; }

    public TestContext(TestRunner testRunner, TestLogger testLogger)
    {
        this.TestRunner = testRunner;
        this.TestLogger = testLogger;
    }
}
