/*
 * Shows one list entry for a newbie boost, keyed by the model's game-constant id. Awake caches the
 * buffs system, and both InitializeData and OpenDialog depend on that cached reference.
 * InitializeData fills the name, info, icon and level labels through the system's helper and
 * points the button at OpenDialog. It then spawns every slot content into the layout and waits for
 * all of them to finish. OpenDialog asks the buffs system to open the newbie dialog for the same
 * id.
 */
using ElroRia.Millennium.Buffs;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class BoostScreenNewbieEntry : ListEntry<BoostScreenNewbieEntryParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent BoostName;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent BoostInfo1;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent BoostInfo2;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent BoostIcon;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Background;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent LvlBackground;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent LvlDescription;

        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Button;

        private MillenniumBuffsSystem _buffSystem;
        

        protected override void Awake()
        {
            // Fetched before base.Awake runs, because InitializeData and OpenDialog use this field
            // without a null check.
            _buffSystem = Systems.Get<MillenniumBuffsSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // All parameters are assigned before any spawn call below, so each spawned widget
            // receives the values already filled in.
            Button.Parameters.Action = new Action(OpenDialog);
            LvlDescription.Parameters.LocalizedText = _buffSystem.Helper.GetLocalizedNewbieBeginnerLevelDuration();
            BoostInfo1.Parameters.LocalizedText = _buffSystem.Helper.GetLocalizedBoostInfo1(Model.NewbieBoostGameConstWodId);
            BoostInfo2.Parameters.LocalizedText = _buffSystem.Helper.GetLocalizedBoostInfo2(Model.NewbieBoostGameConstWodId);
            BoostName.Parameters.LocalizedText = _buffSystem.Helper.GetLocalizedBoostName(Model.NewbieBoostGameConstWodId);
            BoostIcon.Parameters.SpriteId = _buffSystem.Helper.GetNewbieMarchBoostIcon(Model.NewbieBoostGameConstWodId);

            // Most contents spawn concurrently. The level description spawns only after the level
            // background's promise resolves. The combined promise completes once every spawn and
            // the base initialisation are done.
            return Promise.All(SpawnContentInLayout(BoostName, BoostName.Parameters),
                SpawnContentInLayout(BoostInfo1, BoostInfo1.Parameters),
                SpawnContentInLayout(BoostInfo2, BoostInfo2.Parameters),
                SpawnContentInLayout(BoostIcon, BoostIcon.Parameters),
                SpawnContentInLayout(Background, Background.Parameters),
                SpawnContentInLayout(Button, Button.Parameters),
                Promise.Sequence(
                    () => SpawnContentInLayout(LvlBackground, LvlBackground.Parameters),
                    () => SpawnContentInLayout(LvlDescription, LvlDescription.Parameters)),
                base.InitializeData());
        }

        public void OpenDialog()
        {
            _buffSystem.OpenNewbieDialog(Model.NewbieBoostGameConstWodId);
        }
    }

    public class BoostScreenNewbieEntryParameters : WidgetParameters
    {
        public int NewbieBoostGameConstWodId;

        /// <summary>
        /// Returns the same instance so the id can be set while the parameters object is being
        /// built.
        /// </summary>
        public BoostScreenNewbieEntryParameters Set(int newbieBoostGameConstWodId)
        {
            NewbieBoostGameConstWodId = newbieBoostGameConstWodId;
            return this;
        }
    }

}
