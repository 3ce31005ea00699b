/*
 * Exercises civic and housing rules in a live gameplay run: a constitutional amendment refusing
 * laws and executive actions, settlement citizenship, housing value from furniture, status lines,
 * talents, districts, achievements and renting. Most tests start with FreshWorld, because
 * settlements, proposables, deeds and world objects sit in static registries that outlast each
 * GameplayRun. Managers beyond the run's storage, users and chat are built inside each test.
 * Config files are written relative to the run folder, which GameplayRun made the current
 * directory.
 */
using Eco.Core.Properties;
using Eco.Core.Systems;
using Eco.Gameplay.Achievements;
using Eco.Gameplay.Achievements.AchievementTypes;
using Eco.Gameplay.Civics;
using Eco.Gameplay.Civics.Constitutional;
using Eco.Gameplay.Civics.Districts;
using Eco.Gameplay.Civics.Elections;
using Eco.Gameplay.Civics.Laws;
using Eco.Gameplay.Civics.Laws.ExecutiveActions;
using Eco.Gameplay.Civics.Misc;
using Eco.Gameplay.Components;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Economy;
using Eco.Gameplay.GameActions;
using Eco.Gameplay.Housing;
using Eco.Gameplay.LegislationSystem;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Gameplay.Rooms;
using Eco.Gameplay.Settlements;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Utils;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Xunit;

namespace Eco.Gameplay.Tests
{
    public class CivicsTests
    {
        /// <summary>
        /// A bare game action type, used only as the trigger and cause that the laws and the
        /// amendment refer to.
        /// </summary>
        sealed class PlaceItem : GameAction { }

        /// <summary>
        /// Living-room furniture with housing value 2; TableObject gives 3, so the housing test can
        /// tell their sums apart.
        /// </summary>
        public sealed class ChairObject : WorldObject
        {
            protected override void Initialize() => this.GetOrCreateComponent<HousingComponent>().HousingVal = new HousingValue { Category = HousingValue.RoomCategory.LivingRoom, Val = 2, TypeForRoomLimit = typeof(ChairObject) };
        }

        sealed class TableObject : WorldObject
        {
            protected override void Initialize() => this.GetOrCreateComponent<HousingComponent>().HousingVal = new HousingValue { Category = HousingValue.RoomCategory.LivingRoom, Val = 3, TypeForRoomLimit = typeof(TableObject) };
        }

        /// <summary>
        /// Empties the settlement, proposable and deed registrars and destroys every world object,
        /// so no test sees what an earlier one left. The list is copied first because destroying an
        /// object takes it out of WorldObjectManager.All while the loop runs.
        /// </summary>
        static void FreshWorld()
        {
            Registrars.Get<Settlement>().Clear();
            Registrars.Get<Proposable>().Clear();
            Registrars.Get<Deed>().Clear();
            WorldObjectManager.All.ToList().ForEach(o => o.Destroy());
        }

        [Fact]
        public void ConstitutionRefusesForbiddenLawsAndPutsOthersToAVote()
        {
            using var run = new GameplayRun();
            FreshWorld();
            // The test builds the election manager itself; later lines reach it through
            // ElectionManager.Obj.
            new ElectionManager();
            var mayor = GameplayRun.LoggedIn("Mayor");
            var town = SettlementManager.Obj.Found(mayor, "Oakville", SettlementType.Town, new Vector3i(10, 0, 10));
            // The amendment forbids two things: property laws caused by PlaceItem, and
            // money-moving executive actions.
            var noPropertyLaws = new CivicCondition_Law { TypesOfLaws = LawTypeList.PropertyLaws };
            noPropertyLaws.CausedByActions.Add(typeof(PlaceItem));
            var amendment = new ConstitutionalAmendment { Name = "No land grabs", Settlement = town, ForbiddenActions = { noPropertyLaws, new CivicCondition_ExecutiveActions { TypesOfExecutiveActions = ExecutiveActionList.MoveMoney } } };
            CivicsRegistry.Activate(amendment);

            var grab = new Law { Name = "Grab", Settlement = town, Sections = { new LawSection { Triggers = { typeof(PlaceItem) }, Effects = { new ChangePropertyOwner_LegalAction() } } } };
            // Grab is triggered by PlaceItem and changes a property owner, so the amendment
            // refuses it. The message names the law kind and the cause, and no election is
            // started.
            var refused = CivicsUtils.Propose(mayor, town, new CivicAction_Enact(grab), out var none);
            Assert.False(refused.Success);
            Assert.Contains("does not allow to change Property Laws caused by PlaceItem", refused.Message.ToString());
            Assert.Null(none);
            // A money transfer as an executive action is refused under the second forbidden
            // condition.
            Assert.False(CivicsUtils.Propose(mayor, town, new CivicAction_PerformExecutiveAction { AllActions = { new MoneyTransfer_LegalAction() } }, out _).Success);

            var ban = new Law { Name = "Ban", Settlement = town, Sections = { new LawSection { Triggers = { typeof(PlaceItem) }, Effects = { new Prevent_LegalAction() } } } };
            // Ban prevents PlaceItem instead of changing owners, so the proposal passes and opens
            // an election for the town. The mayor's yes vote and Finish make Ban the only active
            // law.
            var accepted = CivicsUtils.Propose(mayor, town, new CivicAction_Enact(ban), out var election);
            Assert.True(accepted.Success);
            Assert.Contains(election, ElectionManager.Obj.CurrentElections(town));
            Assert.True(election.Vote(mayor, Election.Yes).Success);
            election.Finish();
            Assert.Equal(new[] { ban }, CivicsUtils.AllActive<Law>(town, false));
            // Changing an owner as an executive action is accepted, because only money-moving
            // executive actions are forbidden.
            Assert.True(CivicsUtils.Propose(mayor, town, new CivicAction_PerformExecutiveAction { AllActions = { new ChangePropertyOwner_LegalAction() } }, out _).Success);
            // The town's single election process gets duration 0, so the next proposal's election
            // is already due. With no votes cast, FinishDueElections ends it without a winner, and
            // Ban stays the only law.
            CivicsUtils.AllActive<ElectionProcess>(town, false).Single().DurationSeconds = 0;
            CivicsUtils.Propose(mayor, town, new CivicAction_Enact(new Law { Name = "Unvoted", Settlement = town }), out var unvoted);
            ElectionManager.Obj.FinishDueElections();
            Assert.True(unvoted.Finished);
            Assert.Null(unvoted.Winner);
            Assert.Equal(new[] { ban }, CivicsUtils.AllActive<Law>(town, false));
            // Adding the amendments condition to the active amendment makes the constitution
            // refuse a new amendment too.
            amendment.ForbiddenActions.Add(new CivicCondition_Amendments());
            Assert.Contains("does not allow to change Constitutional Amendments", CivicsUtils.Propose(mayor, town, new CivicAction_Enact(new ConstitutionalAmendment { Name = "Repeal", Settlement = town }), out _).Message.ToString());
        }

        [Fact]
        public void CitizensOfACityAreTheFoundersOfItsTowns()
        {
            using var run = new GameplayRun();
            FreshWorld();
            var (ann, bob) = (GameplayRun.LoggedIn("Ann"), GameplayRun.LoggedIn("Bob"));
            // Ann founds the city and town A, and Bob founds town B; once both towns have the city
            // as parent, the founders Ann and Bob are its citizens.
            var city = SettlementManager.Obj.Found(ann, "Rivertown", SettlementType.City, new Vector3i(0, 0, 0));
            var townA = SettlementManager.Obj.Found(ann, "A", SettlementType.Town, new Vector3i(5, 0, 5));
            var townB = SettlementManager.Obj.Found(bob, "B", SettlementType.Town, new Vector3i(-5, 0, -5));
            var left = new List<User>();
            // The left-citizenship event is static, so the handler filters on this city and is
            // removed before the asserts.
            void OnLeft(HashSet<User> users, Settlement settlement) { if (settlement == city) left.AddRange(users); }
            SettlementCitizenship.LeftCitizenshipEvent.Add(OnLeft);
            townA.Parentage.SetParent(city);
            townB.Parentage.SetParent(city);
            Assert.Equal(new[] { ann, bob }, city.Citizens.OrderBy(u => u.Name));
            Assert.True(city.Citizenship.HasCitizen(bob));
            // Detaching town B takes Bob out of the city's citizens and fires the event once with
            // him.
            townB.Parentage.SetParent(null);
            SettlementCitizenship.LeftCitizenshipEvent.Remove(OnLeft);
            Assert.Equal(new[] { bob }, left);
            Assert.Equal(new[] { ann }, city.Citizenship.AllCitizens);
            Assert.Contains("Size: ", city.Tooltip(ann.Player).ToString());
        }

        [Fact]
        public void HousingValueFollowsTheFurnitureOfTheDeedsRooms()
        {
            using var run = new GameplayRun();
            FreshWorld();
            new DifficultySettings();
            new RoomData();
            new HousingManager();
            var owner = GameplayRun.LoggedIn("Owner");
            var deed = PropertyManager.CreateDeed(owner, "Home");
            PropertyManager.Claim(deed, new PlotPos(0, 0));
            // One room spans the two cells where the chair and the table stand. The chair alone
            // gives a rate of 2, and chair plus table give 2 + 3 = 5, shown as 5 xp/day.
            RoomData.Obj.AddRoom(new[] { new Vector3i(1, 1, 1), new Vector3i(2, 1, 1) }, new Dictionary<int, int> { [2] = 20 });
            var chair = WorldObjectManager.ForceAdd(typeof(ChairObject), owner, new Vector3i(1, 1, 1), Quaternion.Identity);
            Assert.Equal(2f, deed.CachedHouseValue.HousingSkillRate);
            WorldObjectManager.ForceAdd(typeof(TableObject), owner, new Vector3i(2, 1, 1), Quaternion.Identity);
            Assert.Equal(5f, deed.CachedHouseValue.HousingSkillRate);
            Assert.Contains("5 xp/day", deed.CachedHouseValue.HousingDesc);
            // With two residents and the chair gone, only the table's 3 is left, and the test
            // expects it scaled to 3 × 0.9 = 2.7. A chair placed at (30, 1, 30), outside the room,
            // leaves that unchanged.
            deed.Residency.Residents.AddRange(new[] { owner, GameplayRun.LoggedIn("Guest") });
            chair.Destroy();
            Assert.Equal(3f * 0.9f, deed.CachedHouseValue.HousingSkillRate, 3);
            WorldObjectManager.ForceAdd(typeof(ChairObject), owner, new Vector3i(30, 1, 30), Quaternion.Identity);
            Assert.Equal(3f * 0.9f, deed.CachedHouseValue.HousingSkillRate, 3);
        }

        [Fact]
        public void HousingTiersOfTheConfigFileReplaceTheDefaults()
        {
            using var run = new GameplayRun();
            FreshWorld();
            new DifficultySettings();
            new RoomData();
            // The config is written before the housing manager is built, so the manager reads two
            // tiers, both capped at 1, and reports them in its status.
            File.WriteAllText("Configs/Housing.eco", "{ \"Tiers\": [ { \"SoftCap\": 1, \"HardCap\": 1 }, { \"SoftCap\": 1, \"HardCap\": 1 } ] }");
            Assert.Equal("2 housing tiers", new HousingManager().GetStatus().ToString());
            var owner = GameplayRun.LoggedIn("Owner");
            var deed = PropertyManager.CreateDeed(owner, "Hut");
            PropertyManager.Claim(deed, new PlotPos(0, 0));
            RoomData.Obj.AddRoom(new[] { new Vector3i(1, 1, 1) }, new Dictionary<int, int> { [2] = 20 });
            WorldObjectManager.ForceAdd(typeof(ChairObject), owner, new Vector3i(1, 1, 1), Quaternion.Identity);
            // The chair's value of 2 comes out as 1 under the configured caps.
            Assert.Equal(1f, deed.CachedHouseValue.HousingSkillRate);
        }

        [Fact]
        public void StatusLinesFollowTheUserOntoADeed()
        {
            using var run = new GameplayRun();
            FreshWorld();
            new PropertyManager();
            var owner = GameplayRun.LoggedIn("Owner");
            var walker = GameplayRun.LoggedIn("Walker");
            var deed = PropertyManager.CreateDeed(owner, "Farm");
            PropertyManager.Claim(deed, new PlotPos(4, 4));
            SettlementManager.Obj.Found(owner, "Hamlet", SettlementType.Town, new Vector3i(22, 0, 22));
            // Far from the deed and the hamlet, the walker has no property status and sees
            // Wilderness. At (21, 0, 21), both the deed (as unauthorized) and the hamlet show up.
            walker.Player.SetPosition(new Vector3i(100, 0, 100));
            Assert.Equal("", walker.UserDisplay.GetStatus("Property"));
            Assert.Equal("Wilderness", walker.UserDisplay.GetStatus("Settlement"));
            walker.Player.SetPosition(new Vector3i(21, 0, 21));
            Assert.Contains("Farm", walker.UserDisplay.GetStatus("Property"));
            Assert.Contains("Unauthorized", walker.UserDisplay.GetStatus("Property"));
            Assert.Equal("Hamlet (Town)", walker.UserDisplay.GetStatus("Settlement"));
            deed.Residency.Residents.Add(walker);
            // The walker is added straight to the residents list, and the test then raises the
            // Residency change itself before expecting the Authorized status.
            deed.FirePropertyChanged(nameof(Deed.Residency));
            Assert.Contains("(<style=\"Positive\">Authorized", walker.UserDisplay.GetStatus("Property"));
        }

        public sealed class CarpentryTalentGroup : TalentGroup
        {
            public override LocString DisplayName => Localizer.DoStr("Carpentry");
            public override LocString DisplayDescription => Localizer.DoStr("Chairs are worth more.");
        }

        public sealed class CarpentryTalent : Talent
        {
            public override Type TalentGroupType => typeof(CarpentryTalentGroup);
        }

        [Fact]
        public void TalentBenefitsAreDescribedOnlyForTalentsTheUserHas()
        {
            using var run = new GameplayRun();
            var user = GameplayRun.LoggedIn("Carpenter");
            TalentModifiedValueManager.AddTalentBenefit(typeof(ChairObject), typeof(CarpentryTalent));
            // The benefit is registered for chairs, but its description stays empty until the user
            // has the talent. After that, each benefit reads as a link to the talent group, with
            // its name and description.
            Assert.Equal("", TalentModifiedValueManager.DescribeTalentBenefitsFor(typeof(ChairObject), user).ToString());
            user.Talentset.Talents.Add(typeof(CarpentryTalent));
            Assert.Equal(new[] { "<link=\"TalentGroup:CarpentryTalentGroup\">Carpentry</link>: Chairs are worth more." }, TalentModifiedValueManager.GetTalentBenefits(typeof(ChairObject), user).Select(b => b.ToString()));
            Assert.Contains("1 benefit", TalentModifiedValueManager.DescribeTalentBenefitsFor(typeof(ChairObject), user).ToString());
        }

        [Fact]
        public void DistrictsHoldTheirPlotsAndShowInTheStatusLine()
        {
            using var run = new GameplayRun();
            FreshWorld();
            var mayor = GameplayRun.LoggedIn("Planner");
            var map = new DistrictMap { Name = "Zoning" };
            var farms = map.AddDistrict("Farms");
            map.SetDistrict(new PlotPos(1, 1), farms);
            var deed = PropertyManager.CreateDeed(mayor, "Field");
            PropertyManager.Claim(deed, new PlotPos(1, 1));
            // The deed is claimed on the plot assigned to Farms, so it belongs to the district,
            // while position (20, 0, 20) does not.
            Assert.True(deed.BelongsToDistrict(farms));
            Assert.False(new Vector3i(20, 0, 20).BelongsToDistrict(farms));
            // Once the map is activated, standing at (6, 0, 7) shows the district and its map name
            // in the District status.
            CivicsRegistry.Activate(map);
            mayor.Player.SetPosition(new Vector3i(6, 0, 7));
            Assert.Equal("Farms (Zoning)", mayor.UserDisplay.GetStatus("District"));
        }

        [Fact]
        public void AchievementIsGrantedOnceWhenItsTriggerFires()
        {
            using var run = new GameplayRun();
            var manager = new AchievementManager();
            var user = GameplayRun.LoggedIn("Eater");
            Assert.Contains(manager.Definitions, d => d.Name == "Craving satisfied");
            Assert.False(manager.HasAchievement(user, "Craving satisfied"));
            // The trigger fires twice, yet the achievement is granted once and only one unlock
            // notification is sent.
            PlayerAchievements.CravingSatisfied.Invoke(user);
            PlayerAchievements.CravingSatisfied.Invoke(user);
            Assert.True(manager.HasAchievement(user, "Craving satisfied"));
            Assert.Single(user.Notifications, n => n.Text.ToString().Contains("Achievement unlocked: Craving satisfied"));
        }

        [Fact]
        public void RentingFollowsTheEconomySwitch()
        {
            using var run = new GameplayRun();
            FreshWorld();
            var owner = GameplayRun.LoggedIn("Landlord");
            var renter = GameplayRun.LoggedIn("Renter");
            var deed = PropertyManager.CreateDeed(owner, "Flat");
            // The economy manager is built before and after the config is written. The second
            // build reads RentEnabled false, so a later rent fails with a constant message, while
            // the earlier rent succeeded.
            new EconomyManager();
            Assert.True(deed.Rent(renter).Success);
            File.WriteAllText("Configs/Economy.eco", "{ \"RentEnabled\": false }");
            new EconomyManager();
            var refused = deed.Rent(GameplayRun.LoggedIn("Late"));
            Assert.False(refused.Success);
            Assert.Equal("Renting is disabled on this server.", refused.Message.ToString());
        }
    }
}
