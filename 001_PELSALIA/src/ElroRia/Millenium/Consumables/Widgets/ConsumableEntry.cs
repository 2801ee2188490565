/*
 * Shows one consumable as a list row: its name, icons, owned count, effect value, tier colours and
 * an action button whose label depends on the row's action. Awake caches the consumables,
 * inventory and alliance systems. InitializeData then pushes the current Model through
 * ApplyParameters, which reads every displayed value from those systems, keyed by the consumable
 * id and the store id. A button click goes through ConsumableClicked, which raises selection when
 * the model allows it, calls the model's OnClick callback and plays the click sound.
 * CurrentAction, taken from the model in ApplyParameters, decides the action text, the action-icon
 * visibility and which localization key the row exposes.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables;

namespace ElroRia.Millenium.Consumables.Widgets
{
    public class ConsumableEntry : ListEntry<ConsumableEntryParameters>, IHasWodId, IHasText, HasButton
    {
        #region Private serializable fields

        [SerializeField] protected StyledTextMeshProUgui OwnAmount;
        [SerializeField] protected StyledTextMeshProUgui EffectValue;
        [SerializeField] protected StyledTextMeshProUgui Name;
        [SerializeField] protected StyledTextMeshProUgui ActionText;
        [SerializeField] protected Button ActionButton;
        [SerializeField] protected ImageMoonshots CoreIcon;
        [SerializeField] protected ImageMoonshots FlavorIcon;
        [SerializeField] protected ImageMoonshots ActionIcon;
        [SerializeField] protected ImageMoonshots Background;
        [SerializeField] protected ImageMoonshots Border;
        [SerializeField] protected ImageMoonshots Decoration;
        [SerializeField] protected ImageMoonshots SelectedBackground;

        [SerializeField] private LocalizationKey _ownAmountKey;
        [SerializeField] private LocalizationKey _useTextKey;
        [SerializeField] private LocalizationKey _infoTextKey;
        [SerializeField] protected AudioAsset _clickSound;
        [SerializeField] private ScriptableString _section;
        #endregion

        /// <summary>
        /// Set only in ApplyParameters from Model.InitialActionType. GetActionText, the
        /// LocalizationKey property and the action-icon visibility all switch on it.
        /// </summary>
        public ActionType CurrentAction { get; private set; }

        public enum ActionType
        {
            Buy,
            Use,
            Info,
            BuyAndUse,
            AllianceVote,
            TakeToShop
        }

        /// <summary>
        /// Owned count of this consumable in the model's store, refreshed on each ApplyParameters.
        /// </summary>
        protected long Amount { get; set;}

        protected ConsumablesSystem ConsumablesSystem;
        protected InventorySystem InventorySystem;
        protected AllianceSystem AllianceSystem;
        private int _consumableId;
        /// <summary>
        /// Composite format that wraps the secondary effect value, so it needs a {0} placeholder.
        /// For example, the default turns "+5%" into "&lt;b&gt;+5%&lt;/b&gt;".
        /// </summary>
        [SerializeField] private string _effectFormat = "<b>{0}</b>";

        /// <summary>
        /// The systems are fetched here and used by ApplyParameters, so Awake has to run before any
        /// parameters are applied or those calls find null fields.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            ConsumablesSystem = Systems.Get<ConsumablesSystem>();
            InventorySystem = Systems.Get<InventorySystem>();
            AllianceSystem = Systems.Get<AllianceSystem>();
        }
        
        /// <summary>
        /// Resolves at once, because ApplyParameters reads everything from the cached systems
        /// without waiting on anything.
        /// </summary>
        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            return Promise.Resolved();
        }

        public override void ApplyParameters(ConsumableEntryParameters parameters)
        {
            base.ApplyParameters(parameters);

            // Must be set before GetActionText runs further down, since the action text depends on
            // it.
            CurrentAction = Model.InitialActionType;
            _consumableId = Model.ConsumableId;
            
            // The formatted secondary effect is passed to the name label as a format argument,
            // together with the name and the primary effect value.
            string secondaryEffectText= String.Format(_effectFormat, ConsumablesSystem.GetLocalizedSecondaryEffectValue(_consumableId, _section.Data));
            Name.SetText(ConsumablesSystem.GetName(_consumableId), 
                ConsumablesSystem.GetLocalizedEffectValue(_consumableId, _section.Data), secondaryEffectText);
            AssetProvider.GetSpriteAndSet(ConsumablesSystem.GetCoreIcon(_consumableId), CoreIcon);
            AssetProvider.GetSpriteAndSet(ConsumablesSystem.GetFlavorIcon(_consumableId), FlavorIcon);
            
            var sprite = ConsumablesSystem.GetCurrencyIcon(_consumableId, Model.ConsumableStoreId);
            // When a consumable has no currency icon, the action icon keeps whatever sprite it
            // already showed.
            if (!string.IsNullOrEmpty(sprite))
            {
                AssetProvider.GetSpriteAndSet(sprite, ActionIcon);
            }
            
            // The count is looked up per store, so the same consumable id can show different
            // counts in different stores.
            Amount = InventorySystem.GetConsumableCountById(_consumableId, Model.ConsumableStoreId);
            OwnAmount.Text = GetOwnAmountText(Amount);
            ActionText.Text = GetActionText();
            
            var tierColor = ConsumablesSystem.GetConsumableTierColor(_consumableId);

            Background.ColorReference = tierColor.Fill;
            Decoration.ColorReference = tierColor.Decoration;
            Border.ColorReference = tierColor.Border;
            EffectValue.Text = ConsumablesSystem.GetLocalizedEffectValue(_consumableId, _section.Data);

            // Only the paid actions (Buy, BuyAndUse and AllianceVote) show the currency icon next
            // to their cost. Use, Info and TakeToShop hide it.
            var showIcon = CurrentAction == ActionType.Buy || 
                           CurrentAction == ActionType.BuyAndUse ||
                           CurrentAction == ActionType.AllianceVote;
            
            // Calls SetActive only when the visibility actually changes.
            if (ActionIcon.gameObject.activeSelf != showIcon)
            {
                ActionIcon.gameObject.SetActive(showIcon);
            }
        }
        
        protected override void AddListeners()
        {
            base.AddListeners();
            ActionButton.onClick.AddListener(ConsumableClicked);
        }
        
        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            ActionButton.onClick.RemoveListener(ConsumableClicked);

            // Besides the button handler, every listener registered through this.Listeners() is
            // dropped here as well.
            this.Listeners().RemoveAll();
        }

        public override bool Interactable
        {
            get => ActionButton.interactable;
            set => ActionButton.interactable = value;
        }

        /// <summary>
        /// Use and Info show a fixed localized label, and the three paid actions show the cost as a
        /// quantity string. TakeToShop falls through to the default empty string.
        /// </summary>
        private string GetActionText()
        {
            switch (CurrentAction)
            {
                case ActionType.Use:
                    return _useTextKey.Text();
                case ActionType.Info:
                    return _infoTextKey.Text();
                case ActionType.Buy:
                case ActionType.BuyAndUse:
                case ActionType.AllianceVote:
                    var cost = ConsumablesSystem.GetCost(Model.ConsumableId, Model.ConsumableStoreId);
                    var costText = cost.ToQuantityString();

                    return costText;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Virtual, so subclasses can change the owned-count label. This version formats the number
        /// through the localization system and inserts it into _ownAmountKey.
        /// </summary>
        protected virtual string GetOwnAmountText(long amount)
        {
            return _ownAmountKey.Text(Systems.Get<LocalizationSystem>().Number(amount));
        }

        /// <summary>
        /// Selection is raised before the callback runs, and the sound plays last. With
        /// IsSelectable false and no OnClick set, a click only plays the sound.
        /// </summary>
        private void ConsumableClicked()
        {
            if (Model.IsSelectable)
            {
                RaiseSelected();
            }

            if (Model.OnClick != null)
            {
                Model.OnClick(this);
            }

            if (_clickSound != null)
            {
                Systems.Get<DynamicAudioSystem>().Play(_clickSound);
            }
        }

        /// <summary>
        /// Reads the id from Model directly, so it matches _consumableId once ApplyParameters has
        /// run.
        /// </summary>
        public int GetWodId()
        {
            return Model.ConsumableId;
        }

        /// <summary>
        /// Returns null for Buy, BuyAndUse, AllianceVote and TakeToShop, since none of them uses a
        /// localized text key for its action.
        /// </summary>
        public LocalizationKey LocalizationKey
        {
            get
            {
                switch (CurrentAction)
                {
                    case ActionType.Info:
                        return _infoTextKey;
                    case ActionType.Use:
                        return _useTextKey;
                }

                return null;
            }
        }

        /// <summary>
        /// Searches the hierarchy on each call instead of returning the serialized ActionButton
        /// field.
        /// </summary>
        public Button GetButton()
        {
            return GetComponentInChildren<Button>();
        }

        protected override void UpdateState()
        {
            base.UpdateState();

            // SelectedBackground is optional. A row without one simply has no selection highlight.
            if (SelectedBackground != null)
            {
                SelectedBackground.Visible = IsSelected;
            }
        }
    }
}
