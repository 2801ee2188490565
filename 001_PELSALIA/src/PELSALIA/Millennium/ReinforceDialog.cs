/*
 * Runs the reinforcement dialog for one world map object, showing its defense capacity as a
 * progress bar and a description. On setup it registers with the tracker, asks the server about
 * the object and fills the bar from the cached capacity. Later
 * ServerBaseDefenseCapacityUpdateEvent messages refresh the bar, the text and the buttons. A query
 * reply that lists the object as under attack switches the model's march type, and the affirmative
 * button starts a march with that type.
 */
using System;
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Object = System.Object;

namespace PELSALIA.Millennium
{
    public class ReinforceDialog: DialogWidget<ReinforceDialogParameters>, ITrackerUpdateHandler
    {
        #region Editor Variables

        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent Description;
        [SerializeField, SlotConstrain(typeof(MultiTextProgressBar))] protected MultiTextProgressBarSlotContent Progress;
        [SerializeField] private LocalizationKey _reinforceKey;
        [SerializeField] private LocalizationKey _fullKey;
        [SerializeField] private LocalizationKey _proportionalFormatLocKey;
        [SerializeField] private ColorReference _validColor;
        [SerializeField] private ColorReference _invalidColor;

        #endregion

        #region Fields

        /// <summary>
        /// Both stay 0 until a capacity arrives, which counts as full because 0 &gt;= 0.
        /// </summary>
        private long _maxCapacity;
        private long _occupiedCapacity;

        #endregion

        #region Method

        protected override IPromise InitializeData()
        {
            Systems.Get<TrackerSystem>().Get<BaseDefenseCapacity>(Model.WorldMapObjectId);
            // Registers this dialog with the tracker as a holder of the object's capacity, keyed
            // by the object id.
            Systems.Get<TrackerSystem>().AddReference<BaseDefenseCapacity>(Model.WorldMapObjectId, this, Model.WorldMapObjectId);
            // Asks for the object's state; the reply is handled in
            // OnServerWorldMapObjectQueryEvent.
            EventsManager.SendEvent(new WorldMapObjectQueryEvent().Set(new List<long> {Model.WorldMapObjectId}));

            // Fills the progress and description parameters before the widgets are spawned below;
            // a null capacity keeps the current values.
            UpdateBaseDefenseCapacity(Systems.Get<TrackerSystem>().Get<BaseDefenseCapacity>(Model.WorldMapObjectId));

            ActionBar.Parameters.Affirmative.Action = OnAffirmative;

            // Base setup and both slot spawns run together, and the returned promise settles once
            // all three have.
            return Promise.All(new List<IPromise>
            {
                base.InitializeData(),
                SpawnContentInLayout(Description, Description.Parameters),
                SpawnContentInLayout(Progress, Progress.Parameters)
            });
        }

        public override void OnInitialized()
        {
            // Buttons are set from the capacity read in InitializeData before the base
            // initialisation runs.
            UpdateActionBar();
            base.OnInitialized();
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<ServerWorldMapObjectQueryEvent>(OnServerWorldMapObjectQueryEvent)
                .Add<ServerBaseDefenseCapacityUpdateEvent>(OnServerBaseDefenseCapacityUpdateEvent);
        }
        
        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void UpdateActionBar()
        {
            // When full, only the secondary button shows; otherwise the affirmative and negative
            // buttons show.
            var full = _occupiedCapacity >= _maxCapacity;
            ActionBar.As<DialogActionBar>().AffirmativeButton.Visible = !full;
            ActionBar.As<DialogActionBar>().SecondaryButton.Visible = full;
            ActionBar.As<DialogActionBar>().NegativeButton.Visible = !full;
        }

        private void UpdateBaseDefenseCapacity(BaseDefenseCapacity baseDefenseCapacity)
        {
            if (baseDefenseCapacity != null)
            {
                _maxCapacity = baseDefenseCapacity.MaxCapacity;
                _occupiedCapacity = baseDefenseCapacity.OccupiedCapacity;
            }

            var full = _occupiedCapacity >= _maxCapacity;
            Progress.Parameters.Texts[1].Text = _proportionalFormatLocKey.Text(_occupiedCapacity, _maxCapacity);
            // Example: 30 occupied of 120 gives 0.25; a max of 0 avoids dividing by zero and shows
            // a full bar.
            Progress.Parameters.Value = _maxCapacity > 0 ? (float)_occupiedCapacity / _maxCapacity : 1f;
            Progress.Parameters.FillColor = full ? _invalidColor : _validColor;
            Description.Parameters.LocId = full ? _fullKey : _reinforceKey;
        }

        #endregion

        #region EventHandlers

        private void OnServerWorldMapObjectQueryEvent(ServerWorldMapObjectQueryEvent eventData)
        {
            // Acts only when the reply lists this dialog's object among those under attack; a null
            // list is ignored.
            if (eventData.WorldMapObjectsUnderAttackIds != null && 
                eventData.WorldMapObjectsUnderAttackIds.FindIndex(id => id == Model.WorldMapObjectId) != -1)
            {
                // Only these two march types have a replacement; any other type is left unchanged,
                // and OnAffirmative later uses whatever type is stored.
                if (Model.MarchType == MarchType.CollectingNoReturn)
                {
                    Model.MarchType = MarchType.CollectingNoReturnToBase;
                }
                else if (Model.MarchType == MarchType.ArrivedAtDestination)
                {
                    Model.MarchType = MarchType.ArrivedAtDestinationFull; 
                }
            }
        }
        
        /// <summary>
        /// The tracked values reach the dialog as ServerBaseDefenseCapacityUpdateEvent.
        /// </summary>
        public void OnTrackedUpdate(IEnumerable<long> references)
        {
        }

        private void OnServerBaseDefenseCapacityUpdateEvent(ServerBaseDefenseCapacityUpdateEvent eventData)
        {
            // Updates are matched by id; entries for other objects are skipped.
            for (var i = 0; i < eventData.BaseDefenseCapacities.Count; i++)
            {
                if (eventData.BaseDefenseCapacities[i].Id == Model.WorldMapObjectId)
                {
                    UpdateBaseDefenseCapacity(eventData.BaseDefenseCapacities[i]);
                    // The parameters were changed in place, so the spawned widgets are told to
                    // redraw from them.
                    Progress.As<MultiTextProgressBar>().UpdateData(Progress.Parameters);
                    Description.As<LabelWidget>().UpdateData(Description.Parameters);
                    UpdateActionBar();
                    // Stops at the first matching entry.
                    break;
                }
            }
        }

        protected override void OnAffirmative()
        {
            // Uses the model's march type, which the under-attack check may have changed, before
            // the base handler runs.
            Systems.Get<MarchSystem>().MarchSetupHelper.SetupMarch(Model.MarchType, Systems.Get<WorldMapSystem>().GetObjectById(Model.WorldMapObjectId));
            base.OnAffirmative();
        }

        #endregion
    }

    [Serializable]
    public class ReinforceDialogParameters : DialogParameters
    {
        #region Fields

        public MarchType MarchType;
        public long WorldMapObjectId;

        #endregion

        #region Methods

        /// <summary>
        /// Returns this instance so calls can be chained.
        /// </summary>
        public ReinforceDialogParameters Set(long worldMapObjectId, MarchType marchType)
        {
            WorldMapObjectId = worldMapObjectId;
            MarchType = marchType;

            return this;
        }

        #endregion
    }
}
