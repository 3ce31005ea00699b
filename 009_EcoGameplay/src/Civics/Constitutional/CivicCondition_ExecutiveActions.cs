/*
 * Constitutional rule condition that matches executive-action proposals and narrows them by the
 * chosen ExecutiveActionList category. PassesCondition first rejects any action that is not a
 * CivicAction_PerformExecutiveAction. It then accepts Any outright, and for ChangeProperty or
 * MoveMoney it requires at least one contained legal action of the matching type. The description
 * methods build player-facing text from that same category.
 */
using System;
using System.Linq;
using Eco.Core.Controller;
using Eco.Core.Utils;
using Eco.Gameplay.Civics.Laws.ExecutiveActions;
using Eco.Gameplay.Players;
using Eco.Shared.Items;
using Eco.Shared.Localization;
using Eco.Shared.Networking;
using Eco.Shared.Serialization;


namespace Eco.Gameplay.Civics.Constitutional
{
    [LocDisplayName("Executive Actions")]
    [LocDescription("Set rules about making Executive Actions.")]
    [Serialized]
    public class CivicCondition_ExecutiveActions : CivicCondition
    {
        public override Type AppliesToType => typeof(CivicAction_PerformExecutiveAction);

        [Eco]
        [LocDescription("Set which types of executive actions are affected by this rule.")]
        public ExecutiveActionList TypesOfExecutiveActions
        {
            get => this.typesOfExecutiveActions;
            // Equal values are ignored, so OnPropertyChanged fires only on a real change.
            set { if (this.typesOfExecutiveActions == value) return; this.typesOfExecutiveActions = value; OnPropertyChanged(); }
        }
        private ExecutiveActionList typesOfExecutiveActions;

        public override LocString Description() => 
            TypesOfExecutiveActions.GetLocDisplayName().Pluralize();
        public override LocString DescribeAction() => 
            Localizer.Do($"perform {this.Description()}");
        public override LocString DescribeActionPresentParticiple() => 
            Localizer.Do($"performing {this.Description()}");

        public override bool PassesCondition(User user, CivicAction action)
        {
            if (!(action is CivicAction_PerformExecutiveAction performExecAction))
                return false;

            // Any accepts every executive action, and a category with no branch below also falls
            // through to true.
            if (TypesOfExecutiveActions == ExecutiveActionList.Any)
                return true;
            // Example: with ChangeProperty set, an action whose AllActions only contain a money
            // transfer finds no ChangePropertyOwner_LegalAction and fails.
            if (TypesOfExecutiveActions == ExecutiveActionList.ChangeProperty)
                if (!performExecAction.AllActions.Any(x => x.ContainsAction(typeof(ChangePropertyOwner_LegalAction))))
                    return false;

            if (TypesOfExecutiveActions == ExecutiveActionList.MoveMoney)
                if (!performExecAction.AllActions.Any(x => x.ContainsAction(typeof(MoneyTransfer_LegalAction))))
                    return false;


            return true;
        }
    }
}
