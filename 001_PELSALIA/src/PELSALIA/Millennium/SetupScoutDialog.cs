/*
 * Drives a dialog that confirms scouting a world-map target, which is either a fixed object or a
 * moving march. InitializeData resolves the target's owner and base level, wires the close, icon
 * and scout callbacks, spawns every slot, and looks up the scouting cost for that level. If no
 * cost entry matches, the scout button starts disabled. Missing data is requested through events,
 * and the listeners refresh the texts or fill in the cost and re-enable the button when replies
 * arrive. For a moving march, an update handler keeps the coordinates and travel time current.
 * Pressing scout validates the march before sending it.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.GameResources.Widgets.Cost;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using System.Linq;
using Assets.ElroRia.Millenium.Scripts.Network.Events;

namespace PELSALIA.Millennium
{
    public class SetupScoutDialog : DialogWidgetBase<MarchSetupDialogParameters>
    {
        /// <summary>
        /// Passed to CreateUpdateHandler for the coordinate and travel-time refresh. It is used
        /// only when the target march has both movement and duration data.
        /// </summary>
        private const float UPDATE_FREQUENCY = 1.0f;

        [Header("Slots"), SerializeField, SlotConstrain(typeof(DialogTitleBar))]
        protected DialogTitleBarSlotContent Title;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent TargetTitle;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent TargetPosition;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent IconCorner;
        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent IconButton;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent ScoutMessage;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent ScoutCostTitle;
        [SerializeField, SlotConstrain(typeof(ResourceCostEntry))]
        protected SlotContent ScoutCost;
        [SerializeField, SlotConstrain(typeof(GenericActionBar))]
        protected GenericActionBarSlotContent ActionBar;
        /// <summary>
        /// Each entry's Parameters.Group selects which info-box title GetTitleParameters produces
        /// for it.
        /// </summary>
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected List<InfoBoxGroupSlotContent> Titles;
        /// <summary>
        /// Each entry's Parameters.Group selects which info-box text GetTextParameters produces for
        /// it, from either march data or world-map data.
        /// </summary>
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected List<InfoBoxGroupSlotContent> Texts;

        /// <summary>
        /// Supplies ScoutingCosts, which GetScoutCost searches by enemy base level.
        /// </summary>
        [Header("Data"), SerializeField, NotNull]
        WorldmapObjectsMetaData _worldmapObjectsMetaData;
        [SerializeField, NotNull]
        InfoBoxPrefabs _infoBoxPrefabs;
        [SerializeField, NotNull]
        Sprite _mercenaryBaseIcon;

        LocalizationSystem _localizationSystem;
        WorldMapSystem _worldMapSystem;
        MarchSystem _marchSystem;

        /// <summary>
        /// Zero means the target has no owning player. GetTargetTitle, UpdateIconParams and
        /// OnIconButtonPressed each branch on that.
        /// </summary>
        long _ownerId;
        /// <summary>
        /// Matched against server query replies so the level can be filled in once the march's base
        /// is loaded.
        /// </summary>
        long _owningBaseId;
        /// <summary>
        /// Stays 0 while the march's base is not loaded yet, and it is the key for the
        /// scouting-cost lookup.
        /// </summary>
        int _level;

        /// <summary>
        /// Stays null unless the target is a moving march, which is why RemoveListeners checks it.
        /// </summary>
        UpdateHandler _updateHandler;

        WorldMapInfoBoxHelper _worldMapInfoBoxHelper;
        MarchInfoBoxHelper _marchInfoBoxHelper;

        protected InfoBoxPrefabs Prefabs => _infoBoxPrefabs;
        /// <summary>
        /// Localized fallback title, used when there is neither an owner nor a target object.
        /// </summary>
        protected string Unknown => _localizationSystem.Text(Prefabs.UnknownKey);

        /// <summary>
        /// Caches the systems and their info-box helpers, which every later method uses, before
        /// running the base Awake.
        /// </summary>
        protected override void Awake()
        {
            _localizationSystem = Systems.Get<LocalizationSystem>();
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _worldMapInfoBoxHelper = _worldMapSystem.WorldMapInfoBoxHelper;

            _marchSystem = Systems.Get<MarchSystem>();
            _marchInfoBoxHelper = _marchSystem.MarchInfoBoxHelper;

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // Order matters: GetTargetTitle and UpdateIconParams read _ownerId, and GetScoutCost
            // further down reads _level.
            _ownerId = GetTargetOwnerId();
            GetTargetLevel(out _level, out _owningBaseId);

            // Player info is requested only for an owned target that the tracker does not hold
            // yet. OnWorldMapPlayerInfoUpdatedEvent refreshes the texts when it arrives.
            if (_ownerId != 0 && Systems.Get<TrackerSystem>().Get<WorldMapPlayerInfo>(_ownerId) == null)
            {
                EventsManager.SendEvent(new WorldMapPlayerInfoQueryEvent().Set(_ownerId));
            }

            Title.Parameters.Close = () => OnCloseButtonPressed();

            TargetTitle.Parameters.Text = GetTargetTitle();

            IconButton.Parameters.Action = () => OnIconButtonPressed();

            // Button 0 closes the dialog and button 1 scouts, so the action bar must define at
            // least two buttons.
            ActionBar.Parameters.Buttons[0].Action = () => OnCloseButtonPressed();
            ActionBar.Parameters.Buttons[1].Action = () => OnScoutButtonPressed();

            // Fills the travel time and coordinates into the slot parameters before spawning, so
            // the first render already shows them.
            UpdateTargetCoordinates();

            UpdateIconParams();

            // A fixed target's coordinates never change, so periodic refresh starts only for a
            // march with movement and duration data.
            var march = _marchSystem.GetMarch(Model.MarchSetupModel.TargetMarchId);
            if (march != null && march.MovementData != null && march.DurationData != null)
            {
                _updateHandler = this.CreateUpdateHandler(UpdateTargetCoordinates, UPDATE_FREQUENCY);
                _updateHandler.StartUpdate();
            }

            // All slots spawn together, and the returned promise waits on every one of them.
            var promises = new List<IPromise>
            {
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(TargetTitle, TargetTitle.Parameters),
                SpawnContentInLayout(TargetPosition, TargetPosition.Parameters),

                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(IconCorner, IconCorner.Parameters),
                SpawnContentInLayout(IconButton, IconButton.Parameters),
                SpawnContentInLayout(ScoutMessage, ScoutMessage.Parameters),
                SpawnContentInLayout(ScoutCostTitle, ScoutCostTitle.Parameters),
                SpawnContentInLayout(ActionBar, ActionBar.Parameters),

                SpawnContentInLayout(Titles, title =>
                {
                    return GetTitleParameters(title.Parameters.Group);
                }),

                SpawnContentInLayout(Texts, text =>
                {
                    return GetTextParameters(text.Parameters.Group);
                })
            };

            // If no ScoutingCosts entry matches _level, for example while the level is still 0
            // pending the base query, the cost slot is not spawned and scouting stays disabled
            // until OnServerWorldMapObjectQueryEvent finds a cost.
            QuantityItemWod scoutCostItem = GetScoutCost();
            if (scoutCostItem != null)
            {
                promises.Add(SpawnContentInLayout(ScoutCost, new ResourceCostEntryParameters().Set(scoutCostItem.Id,
                    scoutCostItem.IntegerQuantity)));
            }
            else
            {
                ActionBar.Parameters.Buttons[1].Enabled = false;
            }

            return Promise.All(promises);
        }

        /// <summary>
        /// Clears the per-target owner, base and level values before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            _ownerId = 0;

            _owningBaseId = 0;

            _level = 0;

            base.Dispose();
        }

        /// <summary>
        /// For a march target, the Title group still uses world-map object info when a Target
        /// object is set, and the other groups use march info. Without a march, every group uses
        /// world-map info.
        /// </summary>
        protected virtual LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup)
        {
            var march = _marchSystem.GetMarch(Model.MarchSetupModel.TargetMarchId);
            if (march != null)
            {
                if (Model.MarchSetupModel.Target != null && infoBoxGroup == InfoBoxGroup.Title)
                {
                    return _worldMapInfoBoxHelper.GetTextParameters(InfoBoxGroup.Title, GetInfoBoxParameters(Model.MarchSetupModel));
                }

                return _marchInfoBoxHelper.GetTextParameters(infoBoxGroup, march);
            }

            return _worldMapInfoBoxHelper.GetTextParameters(infoBoxGroup, GetInfoBoxParameters(Model.MarchSetupModel));
        }

        protected virtual LabelParameters GetTitleParameters(InfoBoxGroup infoBoxGroup)
        {
            return _worldMapInfoBoxHelper.GetTitleParameters(infoBoxGroup);
        }

        /// <summary>
        /// Bundles the target object, its world-map type and the model's raw coordinates for the
        /// world-map info-box helper.
        /// </summary>
        InfoBoxParameters GetInfoBoxParameters(MarchSetupModel model)
        {
            return new InfoBoxParameters()
                    .Set(model.Target,
                    _worldMapSystem.GetObjectType(model.Target),
                    model.TargetCoordinates);
        }

        /// <summary>
        /// A march belongs to the player in its march data. Otherwise the world-map helper resolves
        /// the owner of the target object.
        /// </summary>
        long GetTargetOwnerId()
        {
            var march = _marchSystem.GetMarch(Model.MarchSetupModel.TargetMarchId);
            return march != null ? march.MarchData.PlayerId : _worldMapSystem.WorldMapHelper.GetPlayerId(Model.MarchSetupModel.Target);
        }

        /// <summary>
        /// A nonzero TargetMarchId requires GetMarch to return a march. If the march's base object
        /// is not loaded, a query is sent and level stays 0 until OnServerWorldMapObjectQueryEvent
        /// sets it. The other branch requires a non-null Target.
        /// </summary>
        void GetTargetLevel(out int level, out long owningBaseId)
        {
            level = 0;
            if (Model.MarchSetupModel.TargetMarchId != 0)
            {
                var march = _marchSystem.GetMarch(Model.MarchSetupModel.TargetMarchId);
                owningBaseId = march.MarchData.OwningBaseId;
                var owningBase = _worldMapSystem.GetObjectById(owningBaseId);
                if (owningBase != null)
                {
                    level = owningBase.PlayerBaseData.Level;
                }
                else
                {
                    EventsManager.SendEvent(new WorldMapObjectQueryEvent().Set(new List<long> { owningBaseId }, false, false));
                }

            }
            else
            {
                level = Systems.Get<WorldMapSystem>().WorldMapHelper.GetLevel(Model.MarchSetupModel.Target);
                owningBaseId = Model.MarchSetupModel.Target.Id;
            }
        }

        /// <summary>
        /// A march reports its live position. Otherwise the target object's position is used, or
        /// the model's bare coordinates when no object is set.
        /// </summary>
        WorldMapCoordinates GetTargetCoordinates()
        {
            var march = _marchSystem.GetMarch(Model.MarchSetupModel.TargetMarchId);
            if (march != null)
            {
                return _marchSystem.GetMarchPosition(march);
            }
            else
            {
                return Model.MarchSetupModel.Target != null ? Model.MarchSetupModel.Target.Position
                        : Model.MarchSetupModel.TargetCoordinates;
            }
        }

        /// <summary>
        /// An owned target shows the owner's name. An unowned object shows a localized tile name
        /// whose key is built from the integer object type, with the object's level as the
        /// argument.
        /// </summary>
        string GetTargetTitle()
        {
            if (_ownerId != 0)
            {
                return _worldMapSystem.WorldMapHelper.GetPlayerName(_ownerId, true);
            }

            WorldMapObject target = Model.MarchSetupModel.Target;
            if (target == null)
            {
                return Unknown;
            }

            var worldObjectType = (int)_worldMapSystem.GetObjectType(target);
            var objectLevel = _worldMapSystem.WorldMapHelper.GetLevel(target);

            return _localizationSystem.Text(Prefabs.TileNameAffix.Format(worldObjectType), objectLevel.ToString());
        }

        /// <summary>
        /// Rebuilds every title and text from current data, for example after the owner's player
        /// info arrives.
        /// </summary>
        protected virtual void UpdateTexts()
        {
            for (int i = 0; i < Titles.Count; i++)
            {
                UpdateText(Titles[i], GetTitleParameters(Titles[i].Parameters.Group));
            }

            for (int i = 0; i < Texts.Count; i++)
            {
                UpdateText(Texts[i], GetTextParameters(Texts[i].Parameters.Group));
            }
        }

        /// <summary>
        /// Updates an already spawned label in place; if the label has not spawned yet, it spawns
        /// it with the new parameters.
        /// </summary>
        protected void UpdateText(SlotContent labelSlotContent, LabelParameters parameters)
        {
            var content = labelSlotContent.As<LabelWidget>();
            if (content != null)
            {
                content.UpdateData(parameters);
            }
            else
            {
                SpawnContentInLayout(labelSlotContent, parameters);
            }
        }

        /// <summary>
        /// Uses the tracked player's profile icon first, then the mercenary base sprite. If neither
        /// applies, the icon parameters are left unchanged.
        /// </summary>
        void UpdateIconParams()
        {
            var playerInfo = Systems.Get<TrackerSystem>().Get<Player>(_ownerId);
            if (playerInfo != null)
            {
                Icon.Parameters.SpriteId = Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(playerInfo.Icon);
            }
            else if (Model.MarchSetupModel.Target != null && Model.MarchSetupModel.Target.MercenaryBaseData != null)
            {
                Icon.Parameters.SpriteId = _mercenaryBaseIcon.name;
            }
        }

        /// <summary>
        /// Each value is written both to the slot parameters, for a later spawn, and to the live
        /// widget when one exists. The widget may not exist yet when this runs from InitializeData.
        /// </summary>
        void UpdateTargetCoordinates()
        {
            var travelTime = _marchSystem.MarchMovementHelper.GetTravelTime(Model.MarchSetupModel).ToTimeString();
            var coordString = _worldMapSystem.WorldMapHelper.GetCoordinatesString(GetTargetCoordinates());

            {
                ActionBar.Parameters.Buttons[1].OptionalInlineText = travelTime;
                if (ActionBar.As<GenericActionBar>() != null)
                {
                    ActionBar.As<GenericActionBar>().GetButton(1).SetInlineText(travelTime);
                }
            }

            {
                TargetPosition.Parameters.Text = coordString;
                if (TargetPosition.As<LabelWidget>() != null)
                {
                    TargetPosition.As<LabelWidget>().SetText(coordString);
                }
            }
        }

        /// <summary>
        /// Opening any other screen closes this dialog.
        /// </summary>
        protected override void AddListeners()
        {
            this.Listeners()
                .Add<WorldMapPlayerInfoUpdatedEvent>(OnWorldMapPlayerInfoUpdatedEvent)
                .Add<ServerWorldMapObjectQueryEvent>(OnServerWorldMapObjectQueryEvent)
                .Add((OpenScreen _) =>
                {
                    Close();
                })
                .Add((CloseAllAndOpenScreen _) =>
                {
                    Close();
                });
        }

        /// <summary>
        /// Stops the periodic refresh before the listeners are removed.
        /// </summary>
        protected override void RemoveListeners()
        {
            if (_updateHandler != null)
            {
                _updateHandler.StopUpdate();
            }

            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Takes the first cost entry whose EnemyBaseLevel equals _level. For example, level 5
        /// picks the entry for level 5, and a level with no entry yields null.
        /// </summary>
        QuantityItemWod GetScoutCost()
        {
            var scoutCost = Array.Find(_worldmapObjectsMetaData.ScoutingCosts, scoutingCost =>
            {
                return scoutingCost.EnemyBaseLevel == _level;
            });
            return scoutCost != null ? scoutCost.Cost : null;
        }

        /// <summary>
        /// The reply may carry many objects, and only the march's owning base is used. If the new
        /// level has no cost entry, the button keeps its current state.
        /// </summary>
        void OnServerWorldMapObjectQueryEvent(ServerWorldMapObjectQueryEvent eventData)
        {
            for (int i = 0; i < eventData.WorldMapObjects.Count; ++i)
            {
                WorldMapObject worldMapObject = eventData.WorldMapObjects[i];
                if (worldMapObject.Id == _owningBaseId)
                {
                    _level = worldMapObject.PlayerBaseData.Level;
                    QuantityItemWod scoutCostItem = GetScoutCost();
                    if (scoutCostItem != null)
                    {
                        var itemCostWidget = ScoutCost.As<ResourceCostEntry>();
                        if (itemCostWidget != null)
                        {
                            itemCostWidget.UpdateData(new ResourceCostEntryParameters().Set(scoutCostItem.Id,
                                scoutCostItem.IntegerQuantity));
                        }
                        else
                        {
                            SpawnContentInLayout(ScoutCost, new ResourceCostEntryParameters().Set(scoutCostItem.Id,
                                scoutCostItem.IntegerQuantity));
                        }

                        ActionBar.Parameters.Buttons[1].Enabled = true;
                        if (ActionBar.As<GenericActionBar>() != null)
                        {
                            ActionBar.As<GenericActionBar>().GetButton(1).Interactable = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignores updates for players other than the target's owner.
        /// </summary>
        void OnWorldMapPlayerInfoUpdatedEvent(WorldMapPlayerInfoUpdatedEvent eventData)
        {
            if (eventData.WorldMapPlayerInfo.PlayerId == _ownerId)
            {
                UpdateTexts();
            }
        }

        void OnCloseButtonPressed()
        {
            Close();
        }

        /// <summary>
        /// The setup state is set to Deploy before validation, and SendMarch receives the result.
        /// </summary>
        void OnScoutButtonPressed()
        {
            Model.MarchSetupModel.State = MarchSetupState.Deploy;
            _marchSystem.MarchSetupHelper.ValidateMarch(Model.MarchSetupModel, SendMarch);
        }

        /// <summary>
        /// On success the march is sent and the active screen is closed. On failure only the active
        /// screen is closed. Any other result just closes this dialog, which happens in every case.
        /// </summary>
        void SendMarch(ValidateResult result)
        {
            switch (result)
            {
                case ValidateResult.Success:
                    _marchSystem.MarchSetupHelper.SendMarch(Model.MarchSetupModel);
                    EventsManager.SendEvent<CloseActiveScreen>(null);
                    break;

                case ValidateResult.Fail:
                    EventsManager.SendEvent<CloseActiveScreen>(null);
                    break;
            }

            Close();
        }

        /// <summary>
        /// Does nothing for an unowned target.
        /// </summary>
        void OnIconButtonPressed()
        {
            if (_ownerId != 0)
            {
                Systems.Get<PlayerProfileSystem>().OpenPlayerProfileScreen(_ownerId);
            }
        }
    }
}
