/*
 * Numbers the player actions that drive quest triggers, from 0 to 16 with no gaps; None is 0.
 * Besides the general KillUnitsOrTraps at 2, values 15 and 16 are separate kill variants for
 * players and mercenary bases.
 */
namespace ElroRia.Millenium.Quest.MetaData
{
    public enum PlayerActionTriggerType
    {
        None = 0,
        TrainUnits = 1,
        KillUnitsOrTraps = 2,
        DestroyMercBase = 3,
        LootResources = 4,
        Gathering = 5,
        BuildingUpgrads = 6,
        ResearchCompleted = 7,
        Delivering = 8,
        Prospecting = 9,
        AbilityEffectAdded = 10,
        Intercept = 11,
        SuccessfulAttack = 12,
        ProduceTraps = 13,
        DestroyBase = 14,
        KillPlayerUnitsOrTraps = 15,
        KillMercBaseUnitsOrTraps = 16
    }
}
