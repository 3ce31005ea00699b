/*
 * Civic condition that lets a constitutional rule target elected titles; it only overrides
 * AppliesToType and inherits everything else from CivicCondition.
 */
using System;
using Eco.Gameplay.Civics.Titles;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;


namespace Eco.Gameplay.Civics.Constitutional
{
    [LocDisplayName("Elected Titles")]
    [LocDescription("Set rules about changing Elected Titles.")]
    [Serialized]
    public class CivicCondition_ElectedTitle : CivicCondition
    {
        public override Type AppliesToType => typeof(ElectedTitle);
    }
}
