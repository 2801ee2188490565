/*
 * Builds the text and action buttons shown in world-map info boxes from an InfoBoxParameters
 * model. Start fetches the shared systems and registers the helper with WorldMapSystem, so every
 * other method relies on Start having run first. Text requests are dispatched on InfoBoxGroup;
 * groups that the model-based GetText does not handle fall through to the overload that takes
 * tracked WorldMapPlayerInfo. GetButtonParameters fills a clone of a default button with a
 * visibility check, a label key and a closure that passes the matching On...Pressed handler to
 * OnButtonPressed. OnButtonPressed runs the handler and then asks for the info box to close.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Millenium.WorldMap.Widgets;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using MarchSetupModel = PELSALIA.Millennium.MarchSetupModel;
using MarchSetupState = PELSALIA.Millennium.MarchSetupState;
using MarchSystem = PELSALIA.Millennium.MarchSystem;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Localization keys, the reinforce dialog asset and the prefab set are assigned in the Unity
    /// inspector; the keys become button labels or format strings for the texts built below.
    /// </summary>
    public class WorldMapInfoBoxHelper : MonoBehaviour
    {
        [SerializeField]
        public LocalizationKey AttackKey = null;
        [SerializeField]
        public LocalizationKey RallyKey = null;
        [SerializeField]
        public LocalizationKey ScoutKey = null;
        [SerializeField]
        public LocalizationKey ReinforceKey = null;
        [SerializeField]
        public LocalizationKey RecruitKey = null;
        [SerializeField]
        public LocalizationKey EnterBaseKey = null;
        [SerializeField]
        public LocalizationKey ShieldKey = null;
        [SerializeField]
        public LocalizationKey OccupyKey = null;
        [SerializeField, NotNull]
        public LocalizationKey TeleportKey = null;
        [SerializeField, NotNull]
        public LocalizationKey DeliverKey = null;
        [SerializeField, NotNull]
        public LocalizationKey TimeLimitFormat = null;
        [SerializeField, NotNull]
        public LocalizationKey MiningEfficiencyFormat = null;
        [SerializeField]
        public AssetReference ReinforceDialog = null;
        [SerializeField, NotNull]
        public InfoBoxPrefabs Prefabs = null;

        /// <summary>
        /// Table of vein level and quality entries, searched by id in GetVeinLevelAndQualityWod.
        /// </summary>
        [SerializeField, NotNull]
        private ProspectingMetadata _prospectingMetadata = null;

        /// <summary>
        /// These system references stay null until Start runs; _localizationSystem and
        /// _millenniumLocalizationSystem are filled with the same object.
        /// </summary>
        private LocalizationSystem _localizationSystem;
        private MillenniumLocalizationSystem _millenniumLocalizationSystem;
        private MarchSystem _marchSystem;
        private WorldMapSystem _worldMapSystem;
        private TrackerSystem _trackerSystem;
        private Affixes _affixes;

        /// <summary>
        /// Fallback text returned wherever the player, alliance or vein data needed for a label is
        /// missing.
        /// </summary>
        protected string Unknown
        {
            get { return _localizationSystem.Text(Prefabs.UnknownKey); }
        }

        private void Start()
        {
            // The MillenniumLocalizationSystem is kept under both types because FormattedNumber is
            // only called through the Millennium-typed field.
            _localizationSystem = _millenniumLocalizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _marchSystem = Systems.Get<MarchSystem>();
            _trackerSystem = Systems.Get<TrackerSystem>();
            _affixes = Systems.Get<IAffixesHolder>().Affixes;
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            // Registering with WorldMapSystem is how the world map reaches this helper, so this
            // has to come after the other fields are set.
            _worldMapSystem.SetHelper(this);
        }

        public TimeProgressBarData GetProgressBarData(InfoBoxParameters model)
        {
            // A bar is returned only while the vein has time left; zero or negative remaining time
            // gives null. For example, a 3600 s vein with 900 s left yields a bar built from 3600
            // and 900f.
            var remainingTime = _worldMapSystem.WorldMapHelper.GetVeinRemainingTime(model.WorldMapObject);
            if (remainingTime > 0)
            {
                return new TimeProgressBarData(model.WorldMapObject.RevealedVeinData.SecondsDuration,
                    (float) remainingTime);
            }

            return null;
        }

        public LabelParameters GetLabelParameters(string text, LabelParameters defaultLabel)
        {
            // The label is built on a clone of the default. LocId is cleared and LocalizedText is
            // set, so the label carries the resolved string and not a key.
            var labelParameters = defaultLabel.Clone();
            labelParameters.LocId = null;
            labelParameters.LocalizedText = text;
            return labelParameters;
        }

        public LabelParameters GetTitleParameters(InfoBoxGroup infoBoxGroup)
        {
            return GetLabelParameters(GetTitle(infoBoxGroup), Prefabs.DefaultLabelTitle);
        }

        public string GetTitle(InfoBoxGroup infoBoxGroup)
        {
            // Titles is indexed by group, and the key found there is resolved directly.
            return Prefabs.Titles[infoBoxGroup].Text();
        }

        public LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup, WorldMapPlayerInfo playerInfo)
        {
            return GetLabelParameters(GetText(infoBoxGroup, playerInfo), Prefabs.DefaultLabelText);
        }

        /// <summary>
        /// This overload works from tracked player info alone. A null playerInfo gives Unknown for
        /// every group, and Alliance also needs AllianceInfoData. Kills and Power are formatted
        /// through Number with 0 as its second argument.
        /// </summary>
        public string GetText(InfoBoxGroup infoBoxGroup, WorldMapPlayerInfo playerInfo)
        {
            switch (infoBoxGroup)
            {
                case InfoBoxGroup.Owner:
                    return playerInfo != null ? playerInfo.PlayerInfoData.PlayerName : Unknown;
                case InfoBoxGroup.Alliance:
                {
                    var data = playerInfo != null ? playerInfo.AllianceInfoData : null;
                    return data != null
                        ? _localizationSystem.Text(Prefabs.NameAndTagKey, data.AllianceTag, data.AllianceName)
                        : Unknown;
                }
                case InfoBoxGroup.Kills:
                    return playerInfo != null ? _localizationSystem.Number(playerInfo.PlayerInfoData.PvpKills, 0) : Unknown;
                case InfoBoxGroup.Power:
                    return playerInfo != null ? _localizationSystem.Number(playerInfo.PlayerInfoData.Might, 0) : Unknown;
                default:
                    return Unknown;
            }
        }

        public LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup, InfoBoxParameters model)
        {
            return GetLabelParameters(GetText(infoBoxGroup, model), Prefabs.DefaultLabelText);
        }

        public string GetText(InfoBoxGroup infoBoxGroup, InfoBoxParameters model)
        {
            // The player id is read for every group, but only Owner and the default branch use it.
            var playerID = _worldMapSystem.WorldMapHelper.GetPlayerId(model.WorldMapObject);
            switch (infoBoxGroup)
            {
                case InfoBoxGroup.Info:
                    return GetInfo(model);
                case InfoBoxGroup.Title:
                    return GetTitle(model);
                case InfoBoxGroup.TimeLimit:
                    // TimeLimit ignores the model and shows the teleport manager's
                    // RandomTeleportTimeInit through the TimeLimitFormat key.
                    var randomTeleportTime = _worldMapSystem.TeleportManager.RandomTeleportTimeInit;
                    return _millenniumLocalizationSystem.FormattedNumber(randomTeleportTime, TimeLimitFormat.Key);
                case InfoBoxGroup.Owner:
                    return _worldMapSystem.WorldMapHelper.GetPlayerName(playerID, true);
                case InfoBoxGroup.Alliance:
                    // The alliance comes from the tracker by the object's alliance id; if no
                    // tracked Alliance is found, the text is Unknown.
                    var allianceID = _worldMapSystem.WorldMapHelper.GetAllianceId(model.WorldMapObject);
                    var data = _trackerSystem.Get<Alliance>(allianceID);
                    return data != null
                        ? _localizationSystem.Text(Prefabs.NameAndTagKey, data.AllianceTag, data.AllianceName)
                        : Unknown;
                case InfoBoxGroup.Millennium:
                    // Shows the vein's current resource amount as a quantity string.
                    return model.WorldMapObject.RevealedVeinData.CurrentResourceAmount.ToQuantityString();
                case InfoBoxGroup.MiningEfficiency:
                {
                    // Efficiency shows the metadata's UnobtainiumExtractionRateCoef through
                    // MiningEfficiencyFormat, or Unknown when no entry matches the vein's id.
                    var veinLevel = GetVeinLevelAndQualityWod(model);
                    if (veinLevel != null)
                    {
                        return _millenniumLocalizationSystem.FormattedNumber(veinLevel.UnobtainiumExtractionRateCoef,
                            MiningEfficiencyFormat.Key);
                    }
                    return Unknown;
                }
                case InfoBoxGroup.LockedInfo:
                {
                    return Prefabs.LockedRegionKey.Text();
                }
                // Any other group, such as Kills or Power, is answered from the tracked player
                // info. For example, Power looks up WorldMapPlayerInfo for playerID and returns
                // the player's Might, or Unknown if the tracker has nothing.
                default:
                    return GetText(infoBoxGroup, _trackerSystem.Get<WorldMapPlayerInfo>(playerID));
            }
        }

        public VeinLevelAndQualityWod GetVeinLevelAndQualityWod(InfoBoxParameters model)
        {
            // Array.Find returns the first entry whose Id equals the vein's LevelAndQualityWodId,
            // or the default value when none match, which callers test as null.
            return Array.Find(_prospectingMetadata.VeinLevelsAndQualities,
                levelAndQuality => levelAndQuality.Id == model.WorldMapObject.RevealedVeinData.LevelAndQualityWodId);
        }

        /// <summary>
        /// A mercenary base whose config id maps to a known world-map merc base shows that base's
        /// localized name. Any other object shows the tile-info text for its type with its level as
        /// argument. Without an object the same text is shown without a level.
        /// </summary>
        public string GetInfo(InfoBoxParameters model)
        {
            if (model.WorldMapObject != null)
            {
                var mercBase = model.WorldMapObject.MercenaryBaseData;
                if (mercBase != null)
                {
                    var wmMercBase = _worldMapSystem.WorldMapHelper.FindMercBaseWithWodId(mercBase.ConfigWodId);
                    if (wmMercBase != null)
                    {
                        return _localizationSystem.Text(_affixes.Name.Format(wmMercBase.LocalizationKey));
                    }
                }

                var level = _worldMapSystem.WorldMapHelper.GetLevel(model.WorldMapObject);
                // The key comes from TileInfoAffix formatted with the numeric object type; for
                // example, a type with value 3 uses the key TileInfoAffix.Format(3).
                return _localizationSystem.Text(Prefabs.TileInfoAffix.Format((int) model.WorldMapObjectType), level);
            }

            return _localizationSystem.Text(Prefabs.TileInfoAffix.Format((int) model.WorldMapObjectType));
        }

        /// <summary>
        /// The title is chosen in this order: a player base shows the owner's name. A revealed vein
        /// shows quality and level. Any other object shows the tile name with its level. With no
        /// object, a march shows its player's name, and otherwise the plain tile name for the type
        /// is used.
        /// </summary>
        public string GetTitle(InfoBoxParameters model)
        {
            if (model.WorldMapObject != null)
            {
                if (model.WorldMapObject.PlayerBaseData != null)
                {
                    var playerID = _worldMapSystem.WorldMapHelper.GetPlayerId(model.WorldMapObject);
                    return _worldMapSystem.WorldMapHelper.GetPlayerName(playerID, true);
                }

                var level = _worldMapSystem.WorldMapHelper.GetLevel(model.WorldMapObject);

                if (model.WorldMapObject.RevealedVeinData != null)
                {
                    // Quality stays empty when the vein has no matching metadata entry.
                    var quality = string.Empty;
                    var veinLevel = GetVeinLevelAndQualityWod(model);
                    if (veinLevel != null)
                    {
                        quality = _localizationSystem.Text(_affixes.VeinQuality.Format(veinLevel.Quality));
                    }

                    // A vein being mined by a collecting march is titled with MiningCampKey
                    // instead of the tile-type name, using the same quality and level arguments.
                    if (model.March != null && model.March.Status == MarchStatus.MarchCollecting)
                    {
                        return _localizationSystem.Text(Prefabs.MiningCampKey, quality, level);
                    }

                    return _localizationSystem.Text(Prefabs.TileNameAffix.Format((int) model.WorldMapObjectType),
                        quality, level);
                }

                return _localizationSystem.Text(Prefabs.TileNameAffix.Format((int) model.WorldMapObjectType), level);
            }

            if (model.March != null)
            {
                return _worldMapSystem.WorldMapHelper.GetPlayerName(model.March.MarchData.PlayerId, true);
            }

            return _localizationSystem.Text(Prefabs.TileNameAffix.Format((int) model.WorldMapObjectType));
        }

        /// <summary>
        /// The button starts as a clone of defaultButton or, when that is null, of
        /// Prefabs.DefaultButton. Visible is set only for Attack, Rally, Recruit, Scout and
        /// Teleport; the other types keep the clone's visibility. A button type not listed gets no
        /// action or key.
        /// </summary>
        public DefaultButtonParameters GetButtonParameters(InfoBoxParameters model, InfoBoxButtonType buttonType,
            DefaultButtonParameters defaultButton = null)
        {
            var buttonParams = defaultButton != null ? defaultButton.Clone() : Prefabs.DefaultButton.Clone();
            switch (buttonType)
            {
                case InfoBoxButtonType.Attack:
                    // Each lambda captures model, so the handler receives this same model when the
                    // button is pressed later.
                    buttonParams.Action = () => { OnButtonPressed(OnAttackPressed, model); };
                    buttonParams.Visible = CanAttack(model.WorldMapObject);
                    buttonParams.LocId = AttackKey;
                    break;
                case InfoBoxButtonType.Rally:
                    buttonParams.Action = () => { OnButtonPressed(OnRallyPressed, model); };
                    buttonParams.Visible = CanSendRally(model.WorldMapObject);
                    buttonParams.LocId = RallyKey;
                    break;
                case InfoBoxButtonType.Recruit:
                    buttonParams.Action = () => { OnButtonPressed(OnRecruitPressed, model); };
                    buttonParams.Visible = CanRecruit(model.WorldMapObject);
                    buttonParams.LocId = RecruitKey;
                    break;
                case InfoBoxButtonType.Scout:
                    buttonParams.Action = () => { OnButtonPressed(OnScoutPressed, model); };
                    // Scouting uses the same alliance check as attacking.
                    buttonParams.Visible = CanAttack(model.WorldMapObject);
                    buttonParams.LocId = ScoutKey;
                    break;
                case InfoBoxButtonType.Reinforce:
                    buttonParams.Action = () => { OnButtonPressed(OnReinforcePressed, model); };
                    buttonParams.LocId = ReinforceKey;
                    break;
                case InfoBoxButtonType.EnterBase:
                    buttonParams.Action = () => { OnButtonPressed(OnEnterBasePressed, model); };
                    buttonParams.LocId = EnterBaseKey;
                    break;
                case InfoBoxButtonType.Shield:
                    buttonParams.Action = () => { OnButtonPressed(OnShieldPressed, model); };
                    buttonParams.LocId = ShieldKey;
                    break;
                case InfoBoxButtonType.Occupy:
                    buttonParams.Action = () => { OnButtonPressed(OnOccupyPressed, model); };
                    buttonParams.LocId = OccupyKey;
                    break;
                case InfoBoxButtonType.Teleport:
                    buttonParams.Action = () => { OnButtonPressed(OnTeleportPressed, model); };
                    // Visibility depends only on the object type passed to CanTeleportTo.
                    buttonParams.Visible = Systems.Get<WorldMapSystem>().TeleportManager.CanTeleportTo(model
                        .WorldMapObjectType);
                    buttonParams.LocId = TeleportKey;
                    break;
                case InfoBoxButtonType.Deliver:
                    buttonParams.Action = () => { OnButtonPressed(OnDeliverPressed, model); };
                    buttonParams.LocId = DeliverKey;
                    break;
            }

            return buttonParams;
        }

        private bool CanAttack(WorldMapObject worldMapObject)
        {
            var ownerAllianceId = Systems.Get<WorldMapSystem>().WorldMapHelper.GetAllianceId(worldMapObject);
            // A target is attackable when it has no alliance (id 0) or belongs to another
            // alliance. For example, with own alliance 42, a target in 42 gives false and a target
            // in 0 or 7 gives true.
            return ownerAllianceId == 0 || ownerAllianceId != Systems.Get<AllianceSystem>().AllianceId;
        }

        private bool CanSendRally(WorldMapObject worldMapObject)
        {
            var buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            var warRoomID = buildingSystem.Helper.WarRoomCharacteristicId;
            // The war room counts as finished when one exists and it is either above level 1 or
            // not under construction. A level 1 war room still being built gives false; a level 2
            // one being upgraded gives true.
            var isWarRoomFinished = buildingSystem.HasBuildingOfCharacteristic(warRoomID.Id) &&
                                    (buildingSystem.GetAnyBuildingOfCharacteristic(warRoomID.Id).Level > 1 ||
                                     !buildingSystem.IsBuildingUnderConstructionByCharacteristicId(warRoomID.Id));

            // A rally needs the player to be in an alliance, the target to be a player base, the
            // target to pass CanAttack, and a finished war room.
            return Systems.Get<AllianceSystem>().AllianceId != 0 &&
                   worldMapObject.PlayerBaseData != null &&
                   CanAttack(worldMapObject) &&
                   isWarRoomFinished;
        }

        private bool CanRecruit(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject worldMapObject)
        {
            bool isRecruitable = false;
            var playerID = _worldMapSystem.WorldMapHelper.GetPlayerId(worldMapObject);
            var allianceRecruitsHandler = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler;
            // When the player is already in the alliance recruit list, the handler's CanBeInvited
            // decides. Otherwise the target needs a nonzero id, the local player needs an
            // alliance, the two alliances must differ, and the tracked player info must allow
            // recruiting by the player.
            if (allianceRecruitsHandler.GetAllianceRecruitById(playerID) != null)
            {
                isRecruitable = allianceRecruitsHandler.CanBeInvited(playerID);
            }
            else
            {
                var allianceID = _worldMapSystem.WorldMapHelper.GetAllianceId(worldMapObject);
                var myAllianceID = Systems.Get<AllianceSystem>().AllianceId;
                if (playerID != 0 && myAllianceID != 0 && myAllianceID != allianceID)
                {
                    var playerInfo = _trackerSystem.Get<WorldMapPlayerInfo>(playerID);
                    isRecruitable = playerInfo != null && playerInfo.CanBeRecruitedByPlayer;
                }
            }

            return isRecruitable;
        }

        /// <summary>
        /// The handler runs before the close event is sent, so it acts while the info box is still
        /// open.
        /// </summary>
        public void OnButtonPressed(Action<InfoBoxParameters> action, InfoBoxParameters model)
        {
            if (action != null)
            {
                action.Invoke(model);
            }

            EventsManager.SendEvent<CloseInfoBoxEvent>(new CloseInfoBoxEvent());
        }

        public void OnAttackPressed(InfoBoxParameters model)
        {
            // A target with an owning player gets a player-base march; any other target gets a
            // mercenary-base march.
            var marchType = _worldMapSystem.WorldMapHelper.GetPlayerId(model.WorldMapObject) != 0
                ? MarchType.MarchPlayerBase
                : MarchType.MarchMercenaryBase;

            _marchSystem.MarchSetupHelper.SetupMarch(marchType, model.WorldMapObject);
        }

        public void OnRallyPressed(InfoBoxParameters model)
        {
            // Rallies use the full setup model: a Create state, the player's own base position as
            // origin, and aggressiveness taken from MarchSystem for the rally march type.
            _marchSystem.MarchSetupHelper.SetupMarch(new MarchSetupModel
            {
                State = MarchSetupState.Create,
                MarchType = MarchType.MarchRallyPlayerBase,
                OwningBasePosition = Systems.Get<WorldMapSystem>().GetOwningBasePosition(),
                Target = model.WorldMapObject,
                Aggressive = Systems.Get<MarchSystem>().IsMarchAggressive(MarchType.MarchRallyPlayerBase)
            });
        }

        public void OnRecruitPressed(InfoBoxParameters model)
        {
            var playerID = _worldMapSystem.WorldMapHelper.GetPlayerId(model.WorldMapObject);

            // Nothing is sent when the object has no owning player (id 0).
            if (playerID != 0)
            {
                var invitation = new AllianceInvitation
                {
                    AllianceId = Systems.Get<AllianceSystem>().AllianceId,
                    PlayerId = playerID,
                };

                EventsManager.SendEvent<SendAllianceInviteEvent>(
                    new SendAllianceInviteEvent().Set(new List<AllianceInvitation> {invitation}));
            }
        }

        public void OnScoutPressed(InfoBoxParameters model)
        {
            _marchSystem.MarchSetupHelper.SetupMarch(MarchType.MarchScout, model.WorldMapObject);
        }
        
        public void OnReinforcePressed(InfoBoxParameters model)
        {
            // The reinforce dialog is opened by asset name with the target object's id and the
            // reinforce march type.
            var parameters = new ReinforceDialogParameters().Set(model.WorldMapObject.Id, MarchType.MarchReinforcePlayerBase);
            EventsManager.SendEvent<OpenDialog>(new OpenDialog().Set(ReinforceDialog.AssetName, parameters, false));
        }

        public void OnEnterBasePressed(InfoBoxParameters model)
        {
            // Entering the base switches the game state to PLAYER_BASE and ignores the model.
            EventsManager.SendEvent<ChangeGameStateEvent>(new ChangeGameStateEvent().Set(GameStateEnum.PLAYER_BASE));
        }

        public void OnShieldPressed(InfoBoxParameters model)
        {
            // Opens the consumable boost screen filtered to the BasePeaceShields consumable type,
            // passed as an int.
            EventsManager.SendEvent<GoToEvent>(
                new GoToEvent().Set(GoToType.GoToConsumableUseBoostScreen, (int) ElroRia.Moonshots.Millenium.Consumables.Metadata.ConsumableType.BasePeaceShields));
        }

        public void OnOccupyPressed(InfoBoxParameters model)
        {
            // Veins and mercenary-base veins are occupied as resource deposits using the object;
            // any other tile gets a free-tile march to the model's coordinates.
            if (model.WorldMapObjectType == WorldMapObjectType.RevealedVein ||
                model.WorldMapObjectType == WorldMapObjectType.MercenaryBaseVein)
            {
                _marchSystem.MarchSetupHelper.SetupMarch(MarchType.MarchResourceDepositOccupy, model.WorldMapObject);
            }
            else
            {
                _marchSystem.MarchSetupHelper.SetupMarch(MarchType.MarchFreeTile, model.Coordinates);
            }
        }

        public void OnTeleportPressed(InfoBoxParameters model)
        {
            // Teleports to the info box's coordinates; visibility was already checked through
            // CanTeleportTo.
            Systems.Get<WorldMapSystem>().TeleportManager.TeleportTo(model.Coordinates);
        }

        public void OnDeliverPressed(InfoBoxParameters model)
        {
            var worldMap = Systems.Get<WorldMapSystem>();
            // Delivery targets the spaceport closest to the selected coordinates. When no object
            // is found there, the selected object itself becomes the target.
            var closestSpaceportCoordinates = worldMap.GetClosestSpaceportCoordinates(model.Coordinates);

            var objectAt = worldMap.GetObjectAt(closestSpaceportCoordinates);
            var target = objectAt ?? model.WorldMapObject;

            var marchSystem = Systems.Get<MarchSystem>();
            marchSystem.MarchSetupHelper.SetupMarch(MarchType.MarchTeleportTo, target);

            // This handler sends CloseInfoBoxEvent itself, and the OnButtonPressed wrapper sends
            // its own after it returns.
            EventsManager.SendEvent<CloseInfoBoxEvent>(new CloseInfoBoxEvent());
        }
    }
}
