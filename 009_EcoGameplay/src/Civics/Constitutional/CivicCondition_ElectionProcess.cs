/*
 * Civic condition that lets a constitutional rule target election processes; it only overrides
 * AppliesToType and inherits everything else from CivicCondition.
 */
using System;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;


namespace Eco.Gameplay.Civics.Constitutional
{
    [LocDisplayName("Election Processes")]
    [LocDescription("Set rules about changing Election Processses.")]
    [Serialized]
    public class CivicCondition_ElectionProcess : CivicCondition
    {
        public override Type AppliesToType => typeof(ElectionProcess);
    }
}
