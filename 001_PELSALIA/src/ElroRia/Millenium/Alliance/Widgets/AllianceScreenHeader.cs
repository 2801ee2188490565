/*
 * Builds the header of an alliance screen for the alliance whose id is in the model: symbol,
 * leader, member count, tagged name, language, headline and, in some cases, a join or apply
 * button. InitializeData reads the cached alliance record, fills each slot's parameters and spawns
 * the slots together. If the record has no size data, it sends a query, and
 * OnGotAllianceQueryEvent swaps in the reply. Later events run UpdateWidget, which rebuilds each
 * text, compares it with what is shown and sets only the labels that differ. Member and alliance
 * update events are acted on only when the model id equals the alliance system's current
 * AllianceId. The headline is an editable field when that id matches and the rank handler allows
 * changing it, and a plain label otherwise; finished edits are sent as a change event.
 */
namespace ElroRia.Millenium.Alliance.Widgets
{
    using System;
    using PELSALIA.Millennium;
    using ElroRia.Moonshots.Shared;
    using ElroRia.Millenium.Localization;
    using UnityEngine;

    /// <summary>
    /// Widget definition.
    /// </summary>
    [SlotParent(typeof(HeaderContentBar))]
    public class AllianceScreenHeader : Widget<AllianceScreenHeaderParameters>
    {
        #region Slot definitions

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent AllianceSymbol;

        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent AllianceSymbolButton;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AllianceLeaderNameHeader;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AllianceLeaderName;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AlliancePowerHeader;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AlliancePowerAmount;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AllianceMembersHeader;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AllianceMembersAmount;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AllianceName;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AllianceHeadline;

        [SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        protected InputFieldSlotContent AllianceHeadlineInput;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent EditHeadlineIcon;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AllianceLanguage;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Action;

        #endregion

        #region Serialized Fields

        /// <summary>
        /// Limit for a real headline. OnValidateInput switches to it from the tip limit once the
        /// user starts typing into a field that showed the placeholder tip.
        /// </summary>
        [SerializeField]
        private int _inputfieldCharacterLimit = 20;

        /// <summary>
        /// Limit used while the field shows the placeholder tip, so the longer tip fits. With the
        /// defaults, an empty headline starts at 100 characters and drops to 20 on the first
        /// validation.
        /// </summary>
        [SerializeField]
        private int _inputfieldHeadlineTipCharacterLimit = 100;

        [SerializeField]
        private LocalizationKey _allianceLanguage;

        [SerializeField]
        private LocalizationKey _allianceHeadlinePlaceholder;

        [SerializeField]
        private LocalizationKey _allianceNameTag;

        [SerializeField]
        private LocalizationKey _apply;

        [SerializeField]
        private LocalizationKey _join;

        #endregion

        #region Private Fields

        private AllianceSystem _allianceSystem;
        private Com.Elroria.Millennium.Protobuf.Alliance.Alliance _alliance;
        /// <summary>
        /// Last headline sent by OnEndInput. It starts null, so the first non-empty value always
        /// passes the duplicate check, and ending an edit twice with the same text sends only once.
        /// </summary>
        private string _currentValue;

        /// <summary>
        /// One event instance is reused for every headline change and filled by Set before each
        /// send.
        /// </summary>
        private ChangeAllianceHeadlineEvent _changeAllianceHeadlineEvent = new ChangeAllianceHeadlineEvent();

        #endregion


        #region Widget interface

        /// <summary>
        /// Gates headline editing, the member and update refreshes, and whether the apply/join
        /// button can appear.
        /// </summary>
        private bool IsOwnAlliance => Model.AllianceId == _allianceSystem.AllianceId;
        /// <summary>
        /// Initializes the data provider.
        /// </summary>
        protected override IPromise InitializeData()
        {
            _allianceSystem = Systems.Get<AllianceSystem>();
            // GetAlliance can return null here, and then nothing is spawned and the promise
            // resolves at once.
            _alliance = _allianceSystem.GetAlliance(Model.AllianceId);

            if (_alliance != null)
            {
                AllianceSymbol.Parameters.SpriteId = _allianceSystem.GetSymbolSpriteById(_alliance.AllianceSymbolWodId);
                // Leader and size may be absent from the cached record, so these labels start
                // empty instead of throwing.
                AllianceLeaderName.Parameters.LocalizedText = _alliance.AllianceLeader != null ? _alliance.AllianceLeader.Name : String.Empty;
                AllianceMembersAmount.Parameters.LocalizedText = _alliance.AllianceSize != null ? Systems.Get<LocalizationSystem>().Number(_alliance.AllianceSize.CurrentAllianceSize) : String.Empty;
                AllianceName.Parameters.LocalizedText = _allianceNameTag.Text(_alliance.AllianceTag, _alliance.AllianceName);
                AllianceLanguage.Parameters.LocalizedText = Systems.Get<LocalizationSystem>().Text(_allianceLanguage, Systems.Get<LanguageLocalizerSystem>().GetLocalizedLanguageName(_alliance.AllianceLanguageWodId));
                AllianceSymbolButton.Parameters.Action = OnViewButtonClicked;

                // Asks for the full record. The reply arrives through OnGotAllianceQueryEvent,
                // which replaces _alliance and refreshes the labels.
                if (_alliance.AllianceSize == null)
                {
                    EventsManager.SendEvent(new GetAllianceQueryEvent().Set(Model.AllianceId));
                }

                // All slots spawn concurrently and the returned promise resolves when every one
                // has. The power header and amount slots are never spawned here.
                return Promise.All(
                    SpawnContentInLayout(AllianceLeaderNameHeader, AllianceLeaderNameHeader.Parameters),
                    SpawnContentInLayout(AllianceLeaderName, AllianceLeaderName.Parameters),
                    SpawnContentInLayout(AllianceMembersHeader, AllianceMembersHeader.Parameters),
                    SpawnContentInLayout(AllianceMembersAmount, AllianceMembersAmount.Parameters),
                    SpawnContentInLayout(AllianceName, AllianceName.Parameters),
                    SpawnContentInLayout(AllianceLanguage, AllianceLanguage.Parameters),

                    SpawnHeadlineContent(),
                    SpawnApplyButton(),

                    SpawnContentInLayout(AllianceSymbol, AllianceSymbol.Parameters).Then(() =>
                    {
                        // The symbol button is spawned only after the symbol image has finished
                        // spawning.
                        return SpawnContentInLayout(AllianceSymbolButton, AllianceSymbolButton.Parameters);
                    })
                );
            }
            return Promise.Resolved();
        }

        /// <summary>
        /// Shows the button only when the viewed alliance is not the current one and the player has
        /// no alliance. Model.OnAction may be null when the parameters were built without a
        /// callback.
        /// </summary>
        public IPromise SpawnApplyButton()
        {
            if (!IsOwnAlliance && Systems.Get<AllianceSystem>().PlayerAlliance == null)
            {
                // show apply for alliances that doesnt open recruitment and show join if it does
                Action.Parameters.Action = Model.OnAction;

                var allianceCandidate = _allianceSystem.GetAllianceCandidateById(Model.AllianceId);
                if (allianceCandidate != null)
                {
                    // Open-to-anyone recruitment shows the join key and any other option shows
                    // apply. Without a candidate record, LocId keeps whatever value the parameters
                    // already hold.
                    Action.Parameters.LocId = allianceCandidate.AllianceOpenRecruitment == Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.IsrecruitingOpentoanyone ? _join : _apply;
                }

                return SpawnContentInLayout(Action, Action.Parameters);
            }
            return Promise.Resolved();
        }

        /// <summary>
        /// Expects _alliance to be non-null, which holds because InitializeData calls this only
        /// inside its null check. Exactly one of the two headline slots gets spawned, and
        /// UpdateAllianceHeadline depends on that by testing which instance exists.
        /// </summary>
        public IPromise SpawnHeadlineContent()
        {
            if (_allianceSystem.AllianceRightsRankHandler.CanChangeAllianceHeadline() && IsOwnAlliance)
            {
                // The tip limit applies only while there is no headline to show. For example, a
                // null headline gives 100 and the placeholder text, while an existing headline
                // gives 20 and its own text.
                AllianceHeadlineInput.Parameters.CharacterLimit = String.IsNullOrEmpty(_alliance.AllianceHeadline) ? _inputfieldHeadlineTipCharacterLimit : _inputfieldCharacterLimit;
                AllianceHeadlineInput.Parameters.InputFieldText.LocalizedText = String.IsNullOrEmpty(_alliance.AllianceHeadline) ? _allianceHeadlinePlaceholder.Text() : _alliance.AllianceHeadline;
                AllianceHeadlineInput.Parameters.OnEndEditAction = OnEndInput;
                AllianceHeadlineInput.Parameters.OnValidateAction = OnValidateInput;

                return Promise.All(
                    SpawnContentInLayout(EditHeadlineIcon, EditHeadlineIcon.Parameters),
                    SpawnContentInLayout(AllianceHeadlineInput, AllianceHeadlineInput.Parameters)
                );
            }

            // A null headline is shown as an empty string.
            AllianceHeadline.Parameters.LocalizedText = String.IsNullOrEmpty(_alliance.AllianceHeadline) ? String.Empty : _alliance.AllianceHeadline;
            return SpawnContentInLayout(AllianceHeadline, AllianceHeadline.Parameters);
        }

        /// <summary>
        /// Rejects empty, over-limit and unchanged values. "Unchanged" means equal to the last
        /// value sent from here, not to the headline currently in the cached record.
        /// </summary>
        private void OnEndInput(string value)
        {
            // The placeholder tip itself may reach this method, because it sits in the field as
            // text; it is not sent as a headline.
            if (String.IsNullOrEmpty(value) || value.Length > AllianceHeadlineInput.Parameters.CharacterLimit || value == _currentValue || value == _allianceHeadlinePlaceholder.Text())
                return;

            _currentValue = value;
            // Only the request is sent. The cached record and _alliance are not modified here.
            EventsManager.SendEvent(_changeAllianceHeadlineEvent.Set(Model.AllianceId, value));
        }

        private void OnViewButtonClicked()
        {
            // Opens the public screen for the id in the cached record, which matches
            // Model.AllianceId because query replies for other ids are ignored.
            Systems.Get<AllianceSystem>().AllianceHelper.OpenPublicAllianceScreen(_alliance.AllianceId);
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            // Two member events share one handler, and alliance-updated and properties-changed
            // share another. The query reply is handled unconditionally, apart from its own id
            // filter.
            this.Listeners()
                .Add<AllianceMembersUpdatedEvent>(OnAllianceMembersUpdatedEvent)
                .Add<AllianceMemberUpdatedEvent>(OnAllianceMembersUpdatedEvent)
                .Add<AllianceUpdatedEvent>(OnAllianceUpdatedEvent)
                .Add<GotAllianceQueryEvent>(OnGotAllianceQueryEvent)
                .Add<ChangedAlliancePropertiesEvent>(OnAllianceUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // Clears every listener registered through this.Listeners(), covering all five added
            // above.
            this.Listeners().RemoveAll();
        }

        private void OnAllianceMembersUpdatedEvent(GameEvent eventData)
        {
            // Updates for another alliance leave this header untouched.
            if (IsOwnAlliance)
            {
                UpdateAllianceMembersText();
            }
        }

        private void OnAllianceUpdatedEvent(GameEvent eventData)
        {
            if (IsOwnAlliance)
            {
                UpdateWidget();
            }
        }

        /// <summary>
        /// Updates the widget.
        /// </summary>
        private void UpdateWidget()
        {
            // With no record nothing was spawned, so there are no labels to update.
            if (_alliance == null)
                return;

            UpdateAllianceMembersText();

            var currentSymbolSpriteId = _allianceSystem.GetSymbolSpriteById(_alliance.AllianceSymbolWodId);
            // The new sprite id is compared with the id stored in the parameters at
            // initialization, and the sprite is set only on a difference.
            if (AllianceSymbol.Parameters.SpriteId != currentSymbolSpriteId)
            {
                AllianceSymbol.As<ImageWidget>().SetSprite(currentSymbolSpriteId);
            }

            var currentAllianceName = _allianceNameTag.Text(_alliance.AllianceTag, _alliance.AllianceName);
            // The tagged name is rebuilt the same way as in InitializeData, so an unchanged
            // alliance yields equal text and no write.
            if (AllianceName.Parameters.Text != currentAllianceName)
            {
                AllianceName.As<LabelWidget>().SetTextRaw(currentAllianceName);
            }

            var allianceLanguageText= Systems.Get<LocalizationSystem>().Text(_allianceLanguage, Systems.Get<LanguageLocalizerSystem>().GetLocalizedLanguageName(_alliance.AllianceLanguageWodId));
            if (AllianceLanguage.Parameters.Text != allianceLanguageText)
            {
                AllianceLanguage.As<LabelWidget>().SetTextRaw(allianceLanguageText);
            }

            // The headline is refreshed last and works on whichever headline slot exists.
            UpdateAllianceHeadline();
        }

        /// <summary>
        /// Replaces the cached record with the full query result. This does not check IsOwnAlliance,
        /// but ignores replies for other alliance ids.
        /// </summary>
        private void OnGotAllianceQueryEvent(GotAllianceQueryEvent eventData)
        {
            // Replies for other alliances leave the record and the labels untouched.
            if (eventData.Alliance.AllianceId != Model.AllianceId)
                return;

            _alliance = eventData.Alliance;
            UpdateWidget();
        }

        private void UpdateAllianceMembersText()
        {
            // A partial record, as checked in InitializeData, lacks leader and size; the labels
            // then stay as they are until the full record arrives. With no record nothing was
            // spawned.
            if (_alliance == null || _alliance.AllianceLeader == null || _alliance.AllianceSize == null)
                return;

            // Equals is called on the label's current text, so that text must be non-null here.
            if (!AllianceLeaderName.Parameters.Text.Equals(_alliance.AllianceLeader.Name))
            {
                AllianceLeaderName.As<LabelWidget>().SetTextRaw(_alliance.AllianceLeader.Name);
            }

            // Formatted with the same Number call as at initialization, so an unchanged count
            // compares equal.
            var currentAllianceSize = Systems.Get<LocalizationSystem>().Number(_alliance.AllianceSize.CurrentAllianceSize);
            if (AllianceMembersAmount.Parameters.Text != currentAllianceSize)
            {
                AllianceMembersAmount.As<LabelWidget>().SetTextRaw(currentAllianceSize);
            }
        }

        private void UpdateAllianceHeadline()
        {
            // contentInstance tells which headline slot was spawned. The label branch is tried
            // first, and the input is updated only when the label has no instance or its text
            // already matches.
            if (AllianceHeadline.contentInstance && AllianceHeadline.Parameters.Text != _alliance.AllianceHeadline)
            {
                AllianceHeadline.As<LabelWidget>().SetTextRaw(_alliance.AllianceHeadline);
            }

            else if (AllianceHeadlineInput.contentInstance && AllianceHeadlineInput.As<InputFieldWidget>().InputText != _alliance.AllianceHeadline)
            {
                AllianceHeadlineInput.As<InputFieldWidget>().InputText = _alliance.AllianceHeadline;
            }
        }

        /// <summary>
        /// While the alliance still has no headline, the field started with the tip limit.
        /// Validation during editing lowers it to the real headline limit, for example from 100 to
        /// 20, and the limit is set again on each validation while the headline stays empty.
        /// </summary>
        private void OnValidateInput(string value)
        {
            if (_allianceSystem.AllianceRightsRankHandler.CanChangeAllianceHeadline() && IsOwnAlliance && String.IsNullOrEmpty(_alliance.AllianceHeadline))
            {
                AllianceHeadlineInput.As<InputFieldWidget>().SetCharacterLimit(_inputfieldCharacterLimit);
            }
        }

        #endregion
    }
}
