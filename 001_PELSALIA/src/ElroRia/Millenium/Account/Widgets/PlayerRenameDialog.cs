/*
 * Lets the player type a new name and submit it through the rename consumable handler, either
 * using the consumable from inventory or buying and using it in one step. InitializeData sets up
 * the affirmative button and spawns the input content, and each edit updates ChangedName.
 * OnAffirmative subscribes to the name-change response and sends the request. ShowErrorMessage
 * handles the reply: it either shows a localized error and locks the button on the rejected text,
 * or continues the base affirmative flow.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Commons.Widgets.StringRename;
using UnityEngine;
using PELSALIA.Millennium;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Account.Widgets
{
    /// <summary>
    /// Maps one server error code to the localization key shown for it; ErrorLocalizations holds a
    /// list of these, filled in the inspector.
    /// </summary>
    [Serializable]
    public class ErrorCodeLocalization
    {
        public Com.Elroria.Millennium.Protobuf.ErrorCodes ErrorCode;
        public LocalizationKey LocKey;
    }

    public class PlayerRenameDialog : DialogWidget<PlayerRenameDialogParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(StringRenameContent))]
        protected SlotContent Content = default;
        [SerializeField]
        protected DefaultButtonStyleConfig BuyAndUseStyle = default;
        [SerializeField]
        protected DefaultButtonStyleConfig UseFromInventoryStyle = default;
        [SerializeField]
        protected LocalizationKey RenameDialogTitle = default;
        [SerializeField]
        protected LocalizationKey BuyAndUseLocId = default;
        [SerializeField]
        protected LocalizationKey UseFromInventoryLocId = default;
        [SerializeField]
        protected List<ErrorCodeLocalization> ErrorLocalizations = default;
        [SerializeField]
        protected Sprite HCIcon = default;

        /// <summary>
        /// Last name the server rejected; while the input equals it, the affirmative button stays
        /// disabled. It is null until the first error.
        /// </summary>
        protected string BadWord;
        protected string ChangedName = string.Empty;
        /// <summary>
        /// Text the input starts with; subclasses override it to edit a different string.
        /// </summary>
        protected virtual string InitialString => Systems.Get<AccountSystem>().PlayerName;

        protected override IPromise InitializeData()
        {
            ChangedName = InitialString;

            // Buy-and-use puts the consumable's cost and the HC icon on the button; the inventory
            // path shows no inline text or icon.
            ActionBar.Parameters.Affirmative.Style = Model.BuyAndUse ? BuyAndUseStyle : UseFromInventoryStyle;
            ActionBar.Parameters.Affirmative.LocId = Model.BuyAndUse ? BuyAndUseLocId : UseFromInventoryLocId;
            ActionBar.Parameters.Affirmative.OptionalInlineText = Model.BuyAndUse ? Systems.Get<ConsumablesSystem>().GetCost(Model.ConsumableId).ToQuantityString() : string.Empty;
            ActionBar.Parameters.Affirmative.OptionalInlineIcon = Model.BuyAndUse ? HCIcon : null;

            var contentParams = new StringRenameContentParameters
            {
                InitialInputString = ChangedName,
                OnInputChanged = OnInputStringChanged,
                ErrorMessage = string.Empty,
                Title = RenameDialogTitle.Text()
            };

            // The title bar, the content and the base initialization run together, and the
            // returned promise waits for all three.
            return Promise.All(
                SpawnContentInLayout(TitleBar, null),
                SpawnContentInLayout(Content, contentParams),
                base.InitializeData()
            );
        }

        protected void OnInputStringChanged(string newString)
        {
            ChangedName = newString;

            // The button is re-enabled only when the input differs from the rejected name and both
            // slot instances exist, so any text passes while BadWord is null. Typing the rejected
            // name again disables the button.
            if (!ChangedName.Equals(BadWord) && ActionBar.contentInstance && Content.contentInstance)
            {
                ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = true;
                Content.As<StringRenameContent>().HideErrorMessage();
            }
            else if (ChangedName.Equals(BadWord) && ActionBar.contentInstance)
            {
                ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = false;
            }
        }

        protected override void OnAffirmative()
        {
            // The listener is added before the request goes out; ShowErrorMessage removes all
            // listeners when a response arrives, so each press handles one response.
            this.Listeners()
                .Add<ChangePlayerNameResponseEvent>(OnChangePlayerNameResponseEvent);

             Systems.Get<ConsumablesSystem>().
                GetHandler<ConsumableRenameHandler>(ConsumableType.RenamePlayer)
                .RenamePlayer(Model.ConsumableId, ChangedName, Model.BuyAndUse);
        }
        
        private void OnChangePlayerNameResponseEvent(ChangePlayerNameResponseEvent eventData)
        {
            ShowErrorMessage(eventData.Error);
        }

        protected void ShowErrorMessage(ErrorMessage errorMessage)
        {
            this.Listeners().RemoveAll();
            
            if (errorMessage is object)
            {
                //Show the error message
                var errorCodeLocalization = ErrorLocalizations.Find(temp => temp.ErrorCode == errorMessage.Code);
                
                // A code with no ErrorLocalizations entry falls back to a key built by formatting
                // the code with the description affix pattern.
                var locKey = errorCodeLocalization is object ? errorCodeLocalization.LocKey.Key :
                    Systems.Get<IAffixesHolder>().Affixes.Description.Format(errorMessage.Code);
                
                Content.As<StringRenameContent>().ShowErrorMessage(Systems.Get<LocalizationSystem>().Text(locKey));
                
                ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = false;
                
                // Remembers the rejected text so that OnInputStringChanged keeps the button
                // disabled until the player edits it.
                BadWord = ChangedName;
            }
            else
            {
                // A null error means success. This calls the DialogWidget implementation rather
                // than any subclass override, so the request is not sent again.
                base.OnAffirmative();
            }
        }
    }
}
