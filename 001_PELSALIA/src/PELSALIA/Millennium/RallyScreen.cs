/*
 * Screen for a single rally, showing a title, a header for the rally march, a participant list,
 * and a button that recalls the player's own rally or starts joining someone else's. If the rally
 * march has no private data, initialization swaps in the MarchSystem's copy when that copy has it,
 * and otherwise sends a request for the alliance's rallies. The participant list is rebuilt from
 * MarchSystem's marches and the rally's own march list on every march update. The screen closes
 * when the rally march is removed. While listeners are active, a console command is registered
 * that sends a launch event for this rally.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.UI.Widgets.Screens;
using PELSALIA.Millennium.WorldMap;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class RallyScreen : ScreenWidget<RallyScreenParameters>
    {
        [SlotConstrain(typeof(ScreenTitleBar))]
        [SerializeField] protected SlotContent TitleBar;

        [SlotConstrain(typeof(RallyHeader))]
        [SerializeField] protected SlotContent Header;

        [SlotConstrain(typeof(EntryList))]
        [SerializeField] protected EntryListSlotContent EntryList;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] protected DefaultButtonSlotContent ActionButton;

        [SerializeField] private LocalizationKey _title;
        [SerializeField] private LocalizationKey _cancelKey;
        [SerializeField] private LocalizationKey _joinKey;

        private MarchSystem _marchSystem;

        protected override IPromise InitializeData()
        {
            _marchSystem = Systems.Get<MarchSystem>();

            ActionButton.Parameters.Action = OnActionButtonPressed;
            // The label is chosen only here. Later updates change only whether the button is
            // interactable.
            ActionButton.Parameters.LocId = IsOwnRally() ? _cancelKey : _joinKey;

            if (Model.March.MarchData.PrivateData == null)
            {
                March data = _marchSystem.GetMarch(Model.March.MarchData.Id);

                if (data != null && data.MarchData.PrivateData != null)
                {
                    Model.March = data;
                }
                else
                {
                    EventsManager.SendEvent(new GetAllianceRalliesEvent().Set(Systems.Get<AllianceSystem>().AllianceId));
                }
            }

            // Passing null skips the event handling and only builds the participant list.
            UpdateRallyMarches(null);

            // The steps run in order: base content first, then title, header, list and action
            // button.
            return Promise.Sequence(() => base.InitializeData(),
                () => SpawnContentInLayout(TitleBar, null),
                () => SpawnContentInLayout(Header, new MarchEntryBaseParameters()
                {
                    March = Model.March,
                    SelfUpdate = true
                }),
                () => SpawnContentInLayout(EntryList, EntryList.Parameters),
                () => SpawnContentInLayout(ActionButton, ActionButton.Parameters));
        }

        /// <summary>
        /// Static so the static command handler can read it. It holds the id from the screen that
        /// most recently added its listeners.
        /// </summary>
        private static long _marchId;

        private void AddCheats()
        {
            _marchId = Model.March.MarchData.Id;
            CommandHandlers.RegisterCommandHandler(LaunchSettingUpMarch, "LaunchSettingUpMarch", null);
        }

        private void RemoveCheats()
        {
            CommandHandlers.UnregisterCommandHandler("LaunchSettingUpMarch");
        }

        private static void LaunchSettingUpMarch()
        {
            EventsManager.SendEvent(new LaunchSettingUpMarchEvent().Set(_marchId));
        }

        private long GetPlayerId()
        {
            return Systems.Get<AccountSystem>().PlayerId;
        }
        
        private bool IsOwnRally()
        {
            return Model.March.MarchData.PlayerId == GetPlayerId();
        }

        /// <summary>
        /// Joining is blocked if the local player already has a march in the rally, or if the rally
        /// has no free capacity. For example, a capacity of 1000 with 1000 units gives 0 and blocks
        /// joining. The loop stops at the first match.
        /// </summary>
        private bool CanJoin()
        {
            bool canJoin = true;
            for (int t = 0; canJoin && Model.March.RallyData != null && t < Model.March.RallyData.Marches.Count; t++)
            {
                canJoin = Model.March.RallyData.Marches[t].PlayerId != GetPlayerId();
            }

            canJoin &= _marchSystem.MarchHelper.GetMarchCapacity(Model.March) - _marchSystem.MarchHelper.GetMarchUnitCount(Model.March) > 0;

            return canJoin;
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            TitleBar.As<ScreenTitleBar>().SetTitle(_title.Text());
            // The owner can always press the button to cancel, and others can press it only while
            // joining is possible.
            ActionButton.As<DefaultButtonWidget>().Interactable = IsOwnRally() || CanJoin();
        }

        public override void Dispose()
        {
            ActionButton.As<DefaultButtonWidget>().Interactable = true;
            base.Dispose();
        }

        protected override void AddListeners()
        {
            AddCheats();
            Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            RemoveCheats();
            Listeners().RemoveAll();
        }

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            // The list widget is updated even when UpdateRallyMarches has just closed the screen.
            UpdateRallyMarches(eventData);
            EntryList.As<EntryList>().UpdateData(EntryList.Parameters);
        }
        
        private void UpdateRally(March march)
        {
            Model.March = march;
            DefaultButtonWidget button = ActionButton.As<DefaultButtonWidget>();
            // The button state is recomputed only once the button has been spawned.
            if (button != null)
            {
                ActionButton.As<DefaultButtonWidget>().Interactable = IsOwnRally() || CanJoin();
            }
        }

        private void UpdateRallyMarches(MarchesUpdatedEvent eventData)
        {
            if (eventData != null)
            {
                // The screen closes as soon as the rally march itself is removed.
                if (eventData.RemovedMarches.Exists(removedMarch => removedMarch.MarchId == Model.March.MarchData.Id))
                {
                    Close();
                    return;
                }

                for (int i = 0; i < eventData.UpdatedMarches.Count; i++)
                {
                    if (eventData.UpdatedMarches[i].March.MarchData.Id == Model.March.MarchData.Id)
                    {
                        UpdateRally(eventData.UpdatedMarches[i].March);
                    }
                }
            }
            EntryList.Parameters.EntriesParameters = new List<object>();
            List<March> marches = _marchSystem.GetMarches();
            var addedIds = new HashSet<long>();
            for (int i = 0; i < marches.Count; i++)
            {
                March march = marches[i];
                // Marches whose target is this rally are joiners and are added with their March.
                // The rally's own march is added as bare MarchData, so its row has no March.
                if (march.TargetMarchId == Model.March.MarchData.Id)
                {
                    AddRallyParticipant(march, null, ref addedIds);
                }
                else if (march.MarchData.Id == Model.March.MarchData.Id)
                {
                    AddRallyParticipant(null, march.MarchData, ref addedIds);
                }
            }

            // Rally members that are not yet listed are then added from the rally data. For
            // example, a joiner with id 7 found in both sources appears only once.
            for (int i = 0; Model.March.RallyData != null && i < Model.March.RallyData.Marches.Count; i++)
            {
                if (!addedIds.Contains(Model.March.RallyData.Marches[i].Id))
                {
                    AddRallyParticipant(null, Model.March.RallyData.Marches[i], ref addedIds);
                }
            }
            // The first participant row starts expanded.
            if (EntryList.Parameters.EntriesParameters.Count > 0)
            {
                (EntryList.Parameters.EntriesParameters[0] as RallyParticipantEntryParameters).ShowUnits = true;
            }
        }

        /// <summary>
        /// Adds and records a march only when its data includes a unit list. A march lacking it is
        /// skipped and stays unrecorded, so a later copy from the rally data can still be added.
        /// </summary>
        private void AddRallyParticipant(March march, MarchData marchData, ref HashSet<long> hashSet)
        {
            MarchData data = marchData ?? march.MarchData;
            if (data.PrivateData != null && data.PrivateData.Army != null && data.PrivateData.Army.Units != null)
            {
                hashSet.Add(data.Id);
                EntryList.Parameters.EntriesParameters.Add(new RallyParticipantEntryParameters()
                {
                    March = march,
                    MarchData = marchData
                });
            }
        }

        /// <summary>
        /// The owner's press recalls the rally. Anyone else's press opens march setup as a join to
        /// this rally.
        /// </summary>
        private void OnActionButtonPressed()
        {
            if (IsOwnRally())
            {
                _marchSystem.MarchHelper.RecallMarch(Model.March);
            }
            else
            {
                _marchSystem.MarchSetupHelper.SetupMarch(Model.March.MarchData.Id, MarchType.Join);
            }
        }
    }

    public class RallyScreenParameters : ScreenParameters
    {
        public March March;

        /// <summary>
        /// Returns the same instance so it can be chained.
        /// </summary>
        public RallyScreenParameters Set(March march)
        {
            March = march;
            return this;
        }
    }
}
