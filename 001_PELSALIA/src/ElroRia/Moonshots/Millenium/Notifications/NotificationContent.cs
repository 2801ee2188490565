/*
 * Kinds of notification content, grouped by name prefixes such as March, Units, Traps, Hero,
 * Building, Consumable, Quest, Research, Worldmap and Alliance. Every member has an explicit
 * integer, so declaration order does not set the values. When converting from an integer, only
 * these numbers match a member, and a new member needs a number that no other member uses.
 */
namespace ElroRia.Moonshots.Millenium.Notifications 
{
    public enum NotificationContent
    {
        /// <summary>
        /// Default is 0, which makes it default(NotificationContent) as well.
        /// </summary>
        Default                              = 0,
        MarchReturn                          = 1,
        MarchBounceBack                      = 2,
        MarchMiningCampSet                   = 3,
        MarchOcupationSuccess                = 4,
        MarchRecall                          = 5,
        MarchReinforcedSuccess               = 6,
        MarchCityReinforcement               = 7,
        MarchCityReinforcementSuccess        = 8,
        MarchSuccesfulyDeliver               = 9,
        MarchEngagedInCombat                 = 10,
        MarchEndedCombat                     = 11,
        MarchInterception                    = 12,
        MarchInstantReturn                   = 13,
        UnitsTrainingComplet                 = 14,
        UnitsTainningCancelled               = 15,
        /// <summary>
        /// UnitsDisbanded is 44, higher than the Traps values declared after it; members are
        /// grouped by name, not by number.
        /// </summary>
        UnitsDisbanded                       = 44,
        TrapsProductionComplete              = 16,
        TrapsProductionCancelled             = 17,
        TrapsDestroyed                       = 43,
        HospitalRevivalComplete              = 18,
        HospitalRevivalCancelled             = 19,
        HeroChangeName                       = 20,
        HeroChangePreset                     = 21,
        HeroChangeVisual                     = 22,
        BuildingConstruction                 = 23,
        BuildingDestruction                  = 24,
        BuildingUpgrade                      = 25,
        BuildingCanceled                     = 42,
        ConsumableItemPurchase               = 26,
        ConsumableBoostApplied               = 27,
        ConsumablePackUsed                   = 28,
        ConsumablePlayerChangeName           = 29,
        /// <summary>
        /// The two peace-shield members take 40 and 41, while the next member declared is 31.
        /// </summary>
        ConsumablePeaceShieldActivated       = 40,
        ConsumablePeaceShieldExpired         = 41,
        BaseQuestCollected                   = 31,
        DailyQuestCollected                  = 33,
        ResearchCancelled                    = 34,
        ResearchCompleted                    = 35,
        GenericError                         = 36,
        WorldmapBookmarkCreated              = 37,
        WorldmapBookmarkDeleted              = 38,
        WorldmapBookmarkUpdated              = 39,
        AllianceUnblocked                    = 45,
        AllianceInvitationReceived           = 46,
        AllianceMembershipRequest            = 47,
        AlliancePromotionGranted             = 48,
        AllianceChangeOfAllianceName         = 49,    
        AlliancePlayerDemoted                = 50,
        AllianceDisbanded                    = 51,
        AllianceItemPurchased                = 52, 
        AllianceHelpRequested                = 53,
        /// <summary>
        /// The help members continue at 59 to 61, after the rally values 54 to 58 declared below
        /// them.
        /// </summary>
        AllianceHelpReceived                 = 59,
        AllianceNotAllied                    = 60,
        AllianceHelpGiven                    = 61,
        /// <summary>
        /// The rally and mobilization values 54 to 58 fill the range between 53 and 59.
        /// </summary>
        MarchRallyHit                        = 54,
        MarchRallyJoined                     = 55,
        MarchRallyReinforced                 = 56,
        MobilizationRallyCalled              = 57,
        MarchOutboundJoinRally               = 58
    }
}
