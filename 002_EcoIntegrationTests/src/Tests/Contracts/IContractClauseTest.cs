namespace Eco.IntegrationTests.Tests.Contracts
{
    using System.Threading.Tasks;
    using Eco.Gameplay.Players;

    /// <summary>The test cases of one kind of contract clause, run between a contractor and a client.</summary>
    public interface IContractClauseTest
    {
        Task RunTestCasesAsync(User contractor, User client);
    }
}
