/*
 * Fills contract clauses with randomized test settings and builds draft contracts around them on a
 * contract board. A table built by reflection maps each clause type to its public static
 * ApplyRandomSettings overload, so a clause known only as ContractClause still reaches its
 * specific overload. The overloads place pickers on objects supplied by ContractTestContext.
 * CreateContractWithClause then adds the initialized clause to a fresh contract and marks it
 * proposed by the drafter. AcceptContractAsync and CompleteContractAsync drive the contractor side
 * through IntegrationTestsManager.
 */
using System.Reflection;
using Eco.Gameplay.Civics.Misc;
using Eco.Gameplay.Economy;
using Eco.Gameplay.Economy.Contracts;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Gameplay.Utils;
using Eco.IntegrationTests.Managers;
using Eco.Shared.Items;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using static Eco.Gameplay.Economy.EconomyManager;

namespace Eco.IntegrationTests.Helpers;

public static class ContractsHelper
{
    /// <summary>
    /// Keyed by each overload's first parameter type. The private finance helper is not public and
    /// stays out, while the ContractClause dispatcher itself is included under ContractClause.
    /// </summary>
    private static readonly Dictionary<Type, MethodInfo> ApplyRandomSettingsMethods = typeof(ContractsHelper).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(mi => mi.Name == nameof(ApplyRandomSettings)).ToDictionary(mi => mi.GetParameters()[0].ParameterType, mi => mi);

    public static void ApplyRandomSettings(this ContractClause clause, ContractTestContext context)
    {
        // Lookup uses the exact runtime type, so a subclass of a listed clause type finds no entry
        // and only logs an error.
        var method = ApplyRandomSettingsMethods.GetOrDefault(clause.GetType());
        if (method == null)
        {
            Log.WriteErrorLine(Localizer.Do($"Not supported contract clause of type: {clause.GetType().FullName} for {nameof(ApplyRandomSettings)}"));
            return;
        }

        // Invoked with a null target, since the overloads are static.
        method.Invoke(null, new object[] { clause, context });
    }


    /// <summary>
    /// Shared by the loan and bond overloads: a random currency and an interest percent from
    /// RandomUtil.Range(1, 15).
    /// </summary>
    private static void ApplyRandomSettingsToFinanceBase(ContractClauseFinanceBase clause, ContractTestContext context)
    {
        clause.Currency = CurrencyManager.Currencies.Random();
        clause.InterestPercent = RandomUtil.Range(1, 15);
    }

    public static void ApplyRandomSettings(this ContractClauseItemsInContainer clause, ContractTestContext context)
    {
        // One coin toss picks both the inventory kind and the matching container, so stockpile
        // items go with a stockpile and chest items with a chest.
        var useStockpiles = RandomUtil.CoinToss();
        clause.Items.ApplyRandomInventory(3, useStockpiles);
        clause.Container.ForceLocation(useStockpiles ? context.Stockpiles[0].Parent : context.Chests[0].Parent);
    }

    public static void ApplyRandomSettings(this ContractClauseBuildRoom clause, ContractTestContext context)
    {
        clause.Position.ForceLocation(context.DistantConstructionPost);
        clause.Volume = RandomUtil.Range(10, 100);
        clause.Tier = RandomUtil.Range(1, 4);
    }

    public static void ApplyRandomSettings(this ContractClauseBuildRoad clause, ContractTestContext context)
    {
        clause.SelectedItem.Randomize(min: 5);
        // Needs at least two construction posts in the context; other overloads reach up to index
        // 4.
        clause.From.ForceLocation(context.ConstructionPosts[0]);
        clause.To.ForceLocation(context.ConstructionPosts[1]);
        clause.Width = RandomUtil.Range(1, 5);
    }

    public static void ApplyRandomSettings(this ContractClauseBlocks clause, ContractTestContext context)
    {
        clause.Items.ApplyRandomInventory(5, true, 10);
        clause.Property.ForceLocation(context.ConstructionPosts[0]);
        clause.Surface = RandomUtil.CoinToss();
        clause.GreaterThan = RandomUtil.CoinToss();
    }

    public static void ApplyRandomSettings(this ContractClausePayment clause, ContractTestContext context)
    {
        clause.Currency = CurrencyManager.Currencies.Random();
        clause.Payment = RandomUtil.Range(0, 1000);
        clause.Deposit = RandomUtil.Range(0, 1000);
    }

    public static void ApplyRandomSettings(this ContractClauseCustom clause, ContractTestContext context)
    {
        clause.Description = "Do something random.";
    }

    public static void ApplyRandomSettings(this ContractClauseReputation clause, ContractTestContext context)
    {
        clause.MinRep = RandomUtil.Range(0, 200);
        clause.Global = RandomUtil.CoinToss();
    }

    public static void ApplyRandomSettings(this ContractClausePermissions clause, ContractTestContext context)
    {
        clause.PropertyRights = RandomUtil.CoinToss();
        if (clause.Position is PickerObject pit)
        {
            pit.ForceLocation(context.ConstructionPosts[0]);
        }
        else if (clause.Position is PickerProperty pip)
        {
            pip.ForceLocation(context.ConstructionPosts[0]);
        }

        clause.Beginning = RandomUtil.CoinToss();
        // When Beginning is false, Permanent is forced true; only a clause that starts at the
        // beginning gets a random Permanent.
        clause.Permanent = !clause.Beginning || RandomUtil.CoinToss();
    }

    public static void ApplyRandomSettings(this ContractClauseNested clause, ContractTestContext context)
    {
        for(int i = 0; i < 2; ++i)
        {
            // CreateClause returns a ContractClause, so the next call binds to the reflection
            // dispatcher, which finds the ContractClauseCustom overload.
            var cause = Contracts.CreateClause(typeof(ContractClauseCustom), clause.ContractorUser);
            cause.ApplyRandomSettings(context);
            clause.Clauses.Add(cause);
        }
    }

    public static void ApplyRandomSettings(this ContractClauseHarvest clause, ContractTestContext context)
    {
        clause.Property.ForceLocation(context.ConstructionPosts[2]);
        clause.Items.Add(new ItemStack(Item.Get("LogItem")));
        // A birch is spawned at the picked property's position, so there is a plant at the harvest
        // site.
        AdminCommands.SpawnPlant("Birch", clause.Property.Pos);
        clause.Container.ForceLocation(context.Stockpiles[0].Parent);
    }

    public static void ApplyRandomSettings(this ContractClauseLoan clause, ContractTestContext context)
    {
        ApplyRandomSettingsToFinanceBase(clause, context);
    }

    public static void ApplyRandomSettings(this ContractClauseBond clause, ContractTestContext context)
    {
        ApplyRandomSettingsToFinanceBase(clause, context);
    }

    public static void ApplyRandomSettings(this ContractClausePlowField clause, ContractTestContext context)
    {
        clause.Property.ForceLocation(context.ConstructionPosts[3]);
        clause.FieldSize = RandomUtil.Range(1, 20);
    }

    public static void ApplyRandomSettings(this ContractClauseMowLawn clause, ContractTestContext context)
    {
        clause.Property.ForceLocation(context.ConstructionPosts[4]);
    }

    public static void ApplyRandomSettings(this ContractClauseRemoval clause, ContractTestContext context)
    {
        clause.Property.ForceLocation(context.DeadTree.Position);
        ((IDamageable)context.DeadTree).TryApplyDamageNow(null, 1000, new InteractionContext(), null, out _);
    }

    public static void ApplyRandomSettings(this ContractClauseTransport clause, ContractTestContext context)
    {
        var useStockpiles = RandomUtil.CoinToss();
        clause.MoveSource.ForceLocation(useStockpiles ? context.Stockpiles[0].Parent : context.Chests[0].Parent);
        clause.MoveDestination.ForceLocation(useStockpiles ? context.Stockpiles[1].Parent : context.Chests[1].Parent);
    }

    public static void CreateContractWithRandomizedClause(Type type, User user, ContractBoardComponent board, ContractTestContext context)
    {
        // The lambda sees the clause as ContractClause, so its settings go through the reflection
        // dispatcher.
        CreateContractWithClause(board, user, $"{type.GetLocDisplayName()} Test Contract", type, (clause) => clause.ApplyRandomSettings(context)); 
    }

    public static (Contract contract, T clause) CreateContractWithClause<T>(ContractBoardComponent board, User client, string contractName, Action<T> initClause) where T : ContractClause
    {
        // The current local time in yyyy-MM-ddTHH:mm:ss format is appended with no separator,
        // giving each run a distinct name down to the second.
        contractName += DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        // Wraps the typed initializer in a cast so the non-generic overload can run it.
        var (contract, clause) = CreateContractWithClause(board, client, contractName, typeof(T), (cc) => initClause((T)cc));
        return (contract, (T)clause);
    }
    public static (Contract contract, ContractClause clause) CreateContractWithClause(ContractBoardComponent board, User client, string contractName, Type clauseType, Action<ContractClause> initClause)
    {
        var contract = board.DebugAddContract(client, contractName);
        // Steps run in order: the contract is created on the board and set up empty at the board's
        // parent, then the clause is created for the client and initialized before being added,
        // and finally the state is forced to drafter-proposed.
        contract.SetupEmpty(client, board.Parent);
        var clause  = Contracts.CreateClause(clauseType, client);
        initClause(clause);
        contract.Clauses.Add(clause);
        contract.SetProposedState(ProposableState.Drafter, forceChange: true);
        // Custom and nested clauses turn auto-accept off.
        if( clause is ContractClauseCustom or ContractClauseNested)
        {
            contract.SetAutoAccept(false);
        }
        return (contract, clause);
    }

    public static async Task<bool> AcceptContractAsync(this User contractor, Contract contract)
    {
        var board = contract.Board;
        // The contractor is moved to the board, and the board UI must open before the manager
        // accepts; each failed step reports through Assertions.Fail.
        if(!await contractor.TeleportToAsync(board))
        {
            Assertions.Fail(Localizer.DoStr("Unable to move the contractor to a contract board"), contractor);
        }

        if(!await contractor.UseAndWaitUIAsync(board))
        {
            Assertions.Fail(Localizer.DoStr("Contract Board UI wasn't opened during timeout"), contractor);
        }

        await IntegrationTestsManager.Obj.AcceptContractAsync(contractor, contract);
        // Returns true once the manager call has finished.
        return true;
    }

    public static async Task<bool> CompleteContractAsync(this User contractor, Contract contract)
    {
        await IntegrationTestsManager.Obj.CompleteContractAsync(contractor, contract);
        return true;
    }
}
