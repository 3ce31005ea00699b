using System;

namespace Eco.IntegrationTests.Helpers;

/// <summary>A check of an integration test that did not hold.</summary>
public class IntegrationTestAssertionError : Exception
{
    public IntegrationTestAssertionError(string message) : base(message) { }
}
