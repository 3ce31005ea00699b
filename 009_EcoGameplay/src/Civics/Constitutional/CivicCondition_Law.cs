/*
 * Constitutional rule condition that matches law proposals, filtered by law category and
 * optionally by the game actions that trigger the law. PassesCondition takes the Law out of an
 * IProposableContainer and rejects anything that is not a law. When CausedByActions is non-empty,
 * at least one section must be triggered by a picked action type. The law must then have a section
 * effect containing the legal action tied to the chosen LawTypeList value. Description renders the
 * same two filters as text.
 */
using System;
using System.Linq;
using System.Text;
using Eco.Core.Controller;
using Eco.Core.Utils;
using Eco.Gameplay.Civics.GameValues;
using Eco.Gameplay.Civics.Laws;
using Eco.Gameplay.Civics.Misc;
using Eco.Gameplay.GameActions;
using Eco.Gameplay.Players;
using Eco.Shared.Items;
using Eco.Shared.Localization;
using Eco.Shared.Networking;
using Eco.Shared.Serialization;
using Eco.Shared.Utils;


namespace Eco.Gameplay.Civics.Constitutional
{
    [LocDisplayName("Laws")]
    [LocDescription("Sets rules about changing Laws.")]
    [Serialized]
    public class CivicCondition_Law : CivicCondition
    {
        public override Type AppliesToType => typeof(Law);

        [Eco]
        [LocDescription("Set which types of laws are affected by this rule.")]
        public LawTypeList TypesOfLaws
        {
            get => this.typesOfLaws;
            set { if (this.typesOfLaws == value) return; this.typesOfLaws = value; OnPropertyChanged(); }
        }
        private LawTypeList typesOfLaws;


        [Eco]
        [LocDescription("When set, only laws triggering on this will be affected.")]
        [AllowEmpty]
        public GamePickerList CausedByActions
        {
            get => this.actionsToEffect;
            set
            {
                // Static object.Equals tolerates null on either side, so assigning null here does
                // not throw.
                if (object.Equals(actionsToEffect, value)) return;
                this.actionsToEffect = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Limited to GameAction types; while it is Empty(), both Description and PassesCondition
        /// skip the trigger filter.
        /// </summary>
        private GamePickerList actionsToEffect = new GamePickerList(typeof(GameAction));

        public override LocString Description()
        {
            var sb = new StringBuilder();

            sb.Append(TypesOfLaws.GetLocDisplayName());
            // The trigger clause is added only when actions are picked, giving text like the law
            // type followed by "caused by A, B".
            if (!CausedByActions.Empty())
            {
                sb.Append(" ");
                sb.AppendLoc($"caused by {CausedByActions.DescriptionList.CommaList()}");
            }

            return sb.ToStringLoc();
        }

        public override bool PassesCondition(User user, CivicAction action)
        {
            // An action that is not a proposable container, or whose element is not a Law, yields
            // null and fails the condition.
            var law = (action as IProposableContainer)?.Element as Law;

            if (law == null)
                return false;

            // The law fails only if none of its sections is triggered by any picked action type;
            // one matching section is enough.
            if (!CausedByActions.Empty())
                if (law.Sections.None(x => x.TriggeredBy(CausedByActions.GetTypes())))
                    return false;

            // Each category check needs one effect, in any section, that contains the matching
            // legal action; a category with no branch here passes.
            if (this.TypesOfLaws == LawTypeList.MoneyTransferLaws)
                if (!law.Sections.Any(section => section.Effects.Any(x => x.ContainsAction(typeof(MoneyTransfer_LegalAction)))))
                    return false;

            if (this.TypesOfLaws == LawTypeList.PreventionLaws)
                if (!law.Sections.Any(section => section.Effects.Any(x => x.ContainsAction(typeof(Prevent_LegalAction)))))
                    return false;

            if (this.TypesOfLaws == LawTypeList.PropertyLaws)
                if (!law.Sections.Any(section => section.Effects.Any(x => x.ContainsAction(typeof(ChangePropertyOwner_LegalAction)))))
                    return false;

            if (this.TypesOfLaws == LawTypeList.IgnoreAuthLaws)
                if (!law.Sections.Any(section => section.Effects.Any(x => x.ContainsAction(typeof(IgnoreAuth_LegalAction)))))
                    return false;


            return true;
        }
    }
}
