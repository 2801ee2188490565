/*
 * Numbers consumable kinds contiguously from 0 to 22, with None as 0; IConsumableHandler.Type
 * reports one of these. Adding new kinds only at the end keeps the existing numbers unchanged.
 */
namespace ElroRia.Moonshots.Millenium.Consumables.Metadata
{
    public enum ConsumableType
    {
        None = 0,
        TimeSkip = 1,
        TimedBuff = 2,
        Pack = 3,
        Teleport = 4,
        ActiveMarchBoosts = 5,
        DeploymentRecall = 6,
        BasePeaceShields = 7,
        RenameHero = 8,
        ChangeHeroImage = 9,
        HeroSkillReset = 10,
        RenamePlayer = 11,
        ChangePlayerImage = 12,
        RenameAlliance = 13,
        ChangeAllianceSymbol = 14,
        MissionRefresh = 15,
        InventoryExpand = 16,
        EquipmentDisassembler = 17,
        SubStatReroll = 18,
        MaterialCrate = 19,
        SlotUnlock = 20,
        EquipmentCrate = 21,
        PremiumMaterial = 22
    }
}
