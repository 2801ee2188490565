/*
 * Info-box widget for one march: it fills in the title, text groups, buttons, progress bar, icons,
 * hero portrait, boost and an incoming-attack alert from the model's March. Awake caches the
 * systems. InitializeData then prepares slot parameters, mostly through MarchInfoBoxHelper, and
 * spawns all slots together. OnInitialized afterwards refreshes the alert, boost, buttons,
 * progress visibility and hero slot on the spawned widgets. The hero listener is added only when a
 * hero is shown, and Dispose makes the hero slot active again.
 */
namespace PELSALIA.Millennium
{
    using System.Collections.Generic;
    using Com.Elroria.Millennium.Protobuf.Marches;
    using ElroRia.Millenium.Consumables.Widgets.Dialogs;
    using ElroRia.Millenium.Hero;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;
    using MarchStatus = Com.Elroria.Millennium.Protobuf.Marches.MarchStatus;

    public class MarchManagerInfoBox : Widget<InfoBoxParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]            protected LabelSlotContent Title;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]            protected List<InfoBoxGroupSlotContent> Titles;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]            protected List<InfoBoxGroupSlotContent> Texts;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]    protected List<MarchButtonSlotContent> Buttons;
        [SerializeField, SlotConstrain(typeof(TimeMultiTextProgressBar))]  protected TimeMultiTextProgressBarSlotContent Progress;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]            protected ImageSlotContent Icon;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]            protected ImageSlotContent HeroIcon;
        [SerializeField, SlotConstrain(typeof(Widget))]                 protected SlotContent HeroSlot;
        [SerializeField, SlotConstrain(typeof(Widget))]                 protected SlotContent AlertSlot;
        [SerializeField, SlotConstrain(typeof(Widget))]                 protected SlotContent AlertFrameSlot;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]            protected LabelSlotContent AlertText;
        [SerializeField, SlotConstrain(typeof(ExpandingButton))]        protected ExpandingButtonSlotContent AlertButton;
        [SerializeField, SlotConstrain(typeof(MarchBoost))]                 protected SlotContent Boost;
        
        private MarchSystem _marchSystem;
        private HeroSystem _heroSystem;
        private WorldMapSystem _worldMapSystem;
        private WorldMapInfoBoxHelper _worldMapInfoBoxHelper;
        
        /// <summary>
        /// Position in _incomingAttacks of the attack last selected through the alert button.
        /// </summary>
        private int _marchIndex;
        /// <summary>
        /// A hero is shown only when the march has private data with a nonzero HeroId.
        /// </summary>
        private bool ShouldShowHero => this.Model.March.MarchData.PrivateData != null && this.Model.March.MarchData.PrivateData.HeroId != 0;

        /// <summary>
        /// Starts empty and is replaced by UpdateAlert.
        /// </summary>
        private List<March> _incomingAttacks = new List<March>();
        
        protected override void Awake()
        {
            base.Awake();
            this._marchSystem = Systems.Get<MarchSystem>();
            this._heroSystem = Systems.Get<HeroSystem>();
            this._worldMapSystem = Systems.Get<WorldMapSystem>();
            this._worldMapInfoBoxHelper = this._worldMapSystem.WorldMapInfoBoxHelper;
        }

        protected override IPromise InitializeData()
        {
            // For a stationed march, the model is pointed at the world-map object at the march's
            // current position, along with that object's type and the position, before any text is
            // built.
            if (this.Model.March.StationedData != null)
            { 
                var worldMapObject = this._worldMapSystem.GetObjectAt(this.Model.March.StationedData.CurrentPosition);
                this.Model.Set(worldMapObject, this._worldMapSystem.GetObjectType(worldMapObject), this.Model.March.StationedData.CurrentPosition);
            }

            // These fill slot parameters before spawning, so the spawned widgets start out with
            // the march's data.
            this.UpdateTextParameters();
            this.UpdateProgressBarParameters();
            this.UpdateHeroIcon();
            
            // The icon sprite id is the affix icon pattern formatted with the march type.
            this.Icon.Parameters.SpriteId = Systems.Get<IAffixesHolder>().Affixes.Icon.Format(this.Model.March.MarchData.Type);
            this.AlertButton.Parameters.Action = this.OnAlertButtonPressed;

            // Spawns every slot at once and returns the combined Promise.All. Text and button
            // parameters come from the march helper, and each button's own serialized parameters
            // serve as its base.
            return Promise.All(
                    this.SpawnContentInLayout(this.Title,this.Title.Parameters), 
                    this.SpawnContentInLayout(this.Titles, title => this._worldMapInfoBoxHelper.GetTitleParameters(title.Parameters.Group)), 
                    this.SpawnContentInLayout(this.Texts, text => this._marchSystem.MarchInfoBoxHelper.GetTextParameters(text.Parameters.Group, this.Model.March)),
                    this.SpawnContentInLayout(this.Icon,this.Icon.Parameters),
                    this.SpawnContentInLayout(this.Progress,this.Progress.Parameters),
                    this.SpawnContentInLayout(this.AlertText,this.AlertText.Parameters),
                    this.SpawnContentInLayout(this.AlertButton, this.AlertButton.Parameters),
                    this.SpawnContentInLayout(this.Buttons, button => this._marchSystem.MarchInfoBoxHelper.GetButtonParameters(this.Model.March, button.Parameters.MarchButtonType, button.Parameters))
                );
        }

        protected override void AddListeners()
        {
            // Subscribes only when a hero is shown. RemoveListeners unsubscribes unconditionally,
            // which C# events allow even without a prior subscription.
            if (ShouldShowHero)
            {
                this._heroSystem.HeroSystemUpdated += this.UpdateHeroIcon;
            }
            
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this._heroSystem.HeroSystemUpdated -= this.UpdateHeroIcon;        
            base.RemoveListeners();
        }

        protected virtual void UpdateAlert()
        {
            // The alert slot and its frame are shown only while the march has at least one
            // interception.
            this._incomingAttacks = this._marchSystem.GetMarchInterceptions(this.Model.March);
            this._layoutInstance.GetSlot(this.AlertSlot).gameObject.SetActive(this._incomingAttacks.Count > 0);
            this._layoutInstance.GetSlot(this.AlertFrameSlot).gameObject.SetActive(this._incomingAttacks.Count > 0);
        }
        
        protected virtual void OnAlertButtonPressed()
        {
            // Cycles through the incoming attacks and wraps back to the start. With three attacks
            // and the index at 0, presses select entries 1, 2 and then 0, so the first press skips
            // entry 0.
            this._marchIndex++;
            if (this._marchIndex >= this._incomingAttacks.Count)
            {
                this._marchIndex = 0;
            }
            
            this._marchSystem.MarchHelper.SelectMarch(this._incomingAttacks[this._marchIndex].MarchData.Id);
        }
        
        protected virtual void UpdateTextParameters()
        {
            this.Title.Parameters.LocId = this._marchSystem.MarchLocalizationHelper.GetMarchDescription(this.Model.March);
        }

        protected virtual void UpdateProgressBarParameters()
        {
            this.Progress.Parameters.Set(this._marchSystem.MarchInfoBoxHelper.GetProgressBarData(this.Model));
            // Writes the status into the first progress text, so Texts must hold at least one
            // entry.
            this.Progress.Parameters.Texts[0].LocId = this._marchSystem.MarchLocalizationHelper.GetMarchProgressStatus(this.Model.March);
        }
        
        protected virtual void UpdateHeroIcon()
        {
            // If the portrait widget already exists, its sprite is set directly; otherwise the
            // sprite id is stored and the slot is spawned.
            var icon = this.HeroIcon.As<ImageWidget>();
            if (icon != null)
            {
                icon.SetSprite(this._heroSystem.GetHeroPortrait(this._heroSystem.VisualWodId));
            }
            else
            {
                this.HeroIcon.Parameters.SpriteId = this._heroSystem.GetHeroPortrait(this._heroSystem.VisualWodId);
                this.SpawnContentInLayout(this.HeroIcon, this.HeroIcon.Parameters);
            }
        }
        
        protected virtual void UpdateBoost()
        {
            // The boost is handled only for marches with movement data, using the march id and a
            // value of 0.
            if (this.Model.March != null && this.Model.March.MovementData != null)
            {
                var boostData = new MarchBoostParameters().Set(this.Model.March.MarchData.Id, 0D);

                var boostWidget = this.Boost.As<MarchBoost>();
                
                // Spawns the boost widget on the first call and updates it on later calls.
                if (boostWidget == null)
                {
                    this.SpawnContentInLayout(this.Boost, boostData);
                    return;
                }

                boostWidget.UpdateData(boostData);
            }
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            this.UpdateAlert();
            this.UpdateBoost();

            // Rebuilds the buttons after spawning so that visibility, enabled state and labels
            // match the march; each call clones the slot's parameters again.
            for (int i = 0; i < this.Buttons.Count; i++)
            {
                var parameters = this._marchSystem.MarchInfoBoxHelper.GetButtonParameters(this.Model.March, this.Buttons[i].Parameters.MarchButtonType, this.Buttons[i].Parameters);
                this.Buttons[i].As<DefaultButtonWidget>().UpdateData(parameters);
            }

            var progress = this.Progress.As<TimeMultiTextProgressBar>();
            if (progress != null)
            {
                // The bar is visible only for outbound, active and stationed-at-target marches.
                progress.Visible = this.Model.March.Status == MarchStatus.Outbound || this.Model.March.Status == MarchStatus.Active || this.Model.March.Status == MarchStatus.StationedTarget;
                progress.UpdateData(this.Progress.Parameters);
            }

            this._layoutInstance.GetSlot(this.HeroSlot).gameObject.SetActive(this.ShouldShowHero);
        }

        public void OnGotoButtonPressed()
        {
            this._marchSystem.MarchHelper.SelectMarch(this.Model.March.MarchData.Id);
        }
        
        public override void Dispose()
        {
            // Makes the hero slot active again, because OnInitialized may have hidden it.
            this._layoutInstance.GetSlot(this.HeroSlot).gameObject.SetActive(true);
            base.Dispose();
        }
    }
}
