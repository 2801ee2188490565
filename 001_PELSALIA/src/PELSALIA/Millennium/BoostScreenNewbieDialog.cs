/*
 * Fills five slots from the buffs system's helper and resolves once every slot has spawned. It
 * reaches the helper through the system because the helper registers itself there in its own
 * Awake.
 */
using ElroRia.Millennium.Buffs;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// The dialog MillenniumBuffsSystem.OpenNewbieDialog opens for one beginner's boost: the texts
    /// and icon of the boost screen's entry, keyed by Model.NewbieBoostGameConstWodId, its name as
    /// the title.
    /// </summary>
    public class BoostScreenNewbieDialog : DialogWidgetBase<BoostScreenNewbieEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(DialogTitleBar))]
        protected DialogTitleBarSlotContent TitleBar;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent BoostIcon;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent BoostInfo1;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent BoostInfo2;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent LvlDescription;

        protected override IPromise InitializeData()
        {
            // Helper is already set when this dialog is opened through OpenNewbieDialog, because
            // that method reads the dialog asset from it.
            MillenniumBuffsSystemHelper helper = Systems.Get<MillenniumBuffsSystem>().Helper;
            TitleBar.Parameters.TitleFormat = helper.GetLocalizedBoostName(Model.NewbieBoostGameConstWodId);
            TitleBar.Parameters.Close = Close;
            BoostIcon.Parameters.SpriteId = helper.GetNewbieMarchBoostIcon(Model.NewbieBoostGameConstWodId);
            BoostInfo1.Parameters.LocalizedText = helper.GetLocalizedBoostInfo1(Model.NewbieBoostGameConstWodId);
            BoostInfo2.Parameters.LocalizedText = helper.GetLocalizedBoostInfo2(Model.NewbieBoostGameConstWodId);
            // Unlike the other texts, this one does not depend on the boost's id. It only states
            // the max newbie level.
            LvlDescription.Parameters.LocalizedText = helper.GetLocalizedNewbieBeginnerLevelDuration();

            // The texts and the icon id are all set before spawning, so each slot's widget is
            // created with its final content. The returned promise completes only when all five
            // spawns do.
            return Promise.All(SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(BoostIcon, BoostIcon.Parameters),
                SpawnContentInLayout(BoostInfo1, BoostInfo1.Parameters),
                SpawnContentInLayout(BoostInfo2, BoostInfo2.Parameters),
                SpawnContentInLayout(LvlDescription, LvlDescription.Parameters));
        }
    }
}
