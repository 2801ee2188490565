using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Mail.Events;
using System;
using UnityEngine;
using MoonshotsShared.UI.Widgets.CheckBox;

namespace ElroRia.Millenium.Mail.Widgets
{
    /// <summary>
    /// List row for one mail, made of a checkbox, subject content, an open button and a background
    /// image. Its colors follow the read state, and an unread mail gets a different header color
    /// when its data is MailPlayerData. Clicks and checkbox changes go to callbacks in
    /// MailEntryParameters. Read updates and unselect events are filtered by this row's mail id.
    /// ApplyParameters rebinds an existing row to another mail and refreshes its colors and check
    /// state.
    /// </summary>
    public sealed class MailEntry : ListEntry<MailEntryParameters>, IDynamicListEntry
    {
        [SerializeField] 
        [SlotConstrain(typeof(SimpleCheckBoxWidget))] 
        private CheckBoxSlotContent SelectButton = default;
        [SerializeField]
        [SlotConstrain(typeof(MailSubjectWidget))]
        private MailDataSlotContent Content = default;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent OpenButton = default;
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent BackgroundImage = default;
        [SerializeField]
        private ColorReference _readBackgroundColor = default;
        [SerializeField]
        private ColorReference _unreadBackgroundColor = default;
        [SerializeField]
        private ColorReference _readTextColor = default;
        [SerializeField]
        private ColorReference _unreadTextColor = default;
        [SerializeField]
        private ColorReference _unreadHeaderPlayerTextColor = default;
        [SerializeField]
        private ColorReference _unreadHeaderTextColor = default;
        [SerializeField]
        private ColorReference _readHeaderTextColor = default;

        protected override IPromise InitializeData()
        {
            OpenButton.Parameters.Action = OnOpenClick;
            SelectButton.Parameters.OnStateChanged = OnSelectStateChanged;
            // The checkbox starts unchecked, and ApplyParameters later restores the state stored
            // in Model.IsSelected.
            SelectButton.Parameters.InitialState = false;
            Content.Parameters.MailData = Model.MailData;
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(SelectButton, SelectButton.Parameters),
                SpawnContentInLayout(OpenButton, OpenButton.Parameters),
                SpawnContentInLayout(Content, Content.Parameters),
                SpawnContentInLayout(BackgroundImage, BackgroundImage.Parameters));
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<MailsReadUpdateEvent>(OnMailsReadUpdated)
                .Add<UnselectMailEntriesEvent>(OnUnselectMailEntriesEvent);
        }

        private void OnUnselectMailEntriesEvent(UnselectMailEntriesEvent eventData)
        {
            // Events whose id list does not include this row's mail are ignored.
            if (eventData.MailIds.Contains(Model.MailData.MailId))
            {
                UpdateSelectState(false);
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        private void OnMailsReadUpdated(MailsReadUpdateEvent eventData)
        {
            // Only this mail's row recolors, using the IsRead value already on its mail data.
            if (eventData.MailIds.Contains(Model.MailData.MailId))
            {
                UpdateReadState();
            }
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Colors are applied after initialization, once the background and content slots exist
            // to receive them.
            UpdateReadState();
        }

        private void UpdateReadState()
        {
            BackgroundImage.As<ImageWidget>().SetColor(Model.MailData.IsRead ? _readBackgroundColor : _unreadBackgroundColor);
            Content.As<MailSubjectWidget>().UpdateDateTextColors(Model.MailData.IsRead ? _readTextColor : _unreadTextColor);
            // A read mail uses the read header color, an unread MailPlayerData uses the player
            // color, and any other unread mail uses the unread header color.
            Content.As<MailSubjectWidget>().UpdateHeaderLine0Colors(Model.MailData.IsRead ? _readHeaderTextColor: Model.MailData is MailPlayerData ? _unreadHeaderPlayerTextColor : _unreadHeaderTextColor);
        }

        private void OnOpenClick() => Model.ClickAction(Model.MailData);

        private void OnSelectStateChanged(bool state)
        {
            // The state is kept on the model so that ApplyParameters can restore the checkbox when
            // the row is rebound.
            Model.IsSelected = state;
            Model.SelectAction(Model.MailData, state);
        }

        public void UpdateSelectState(bool state)
        {
            SelectButton.As<SimpleCheckBoxWidget>().SetState(state);
        }

        public override void ApplyParameters(MailEntryParameters parameters)
        {
            base.ApplyParameters(parameters);
            // The subject widget is refreshed in place rather than respawned when the row shows a
            // different mail.
            Content.Parameters.MailData = parameters.MailData;
            Content.As<MailSubjectWidget>().ApplyParameters(Content.Parameters);
            UpdateReadState();
            UpdateSelectState(Model.IsSelected);
        }

        private RectTransform _current;
        /// <summary>
        /// The RectTransform is looked up on first access and cached for later calls.
        /// </summary>
        public RectTransform Rect => _current ?? (_current = GetComponent<RectTransform>());
    }
}
