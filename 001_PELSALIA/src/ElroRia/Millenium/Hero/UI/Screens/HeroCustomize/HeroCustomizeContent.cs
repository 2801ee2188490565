/*
 * Builds the hero customization panel, which has a rename block and a makeover block, each made of
 * an icon, a header, a description and a button. InitializeData hooks both button actions and then
 * spawns all eight slots together, so the panel finishes loading only once every slot has spawned.
 * The rename button hands off to the hero system's rename dialog. The makeover button checks the
 * inventory for the makeover consumable and then sends an OpenScreen event for the makeover
 * screen, passing the consumable id and whether it must be bought first.
 */
using ElroRia.Millenium.Hero.UI.Screens.HeroMakeover;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Screens.HeroCustomize
{
    public class HeroCustomizeContent : Widget<ScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent RenameIcon;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent RenameHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent RenameDescription;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent RenameButton;
        
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent MakeoverIcon;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent MakeoverHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent MakeoverDescription;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent MakeoverButton;
        [SerializeField] private AssetReference _makeoverScreen;
        [SerializeField] private WodIdAsset _makeoverConsumableId;
        
        protected override IPromise InitializeData()
        {		  
            // The actions must be set before the matching SpawnContentInLayout calls, because each
            // button is spawned from its own Parameters object and would otherwise be built
            // without a press handler.
            MakeoverButton.Parameters.Action = OnMakeoverButtonPressed;
            RenameButton.Parameters.Action = OnRenameButtonPressed;

            return Promise.All(
                SpawnContentInLayout(RenameIcon, RenameIcon.Parameters),
                SpawnContentInLayout(RenameHeader, RenameHeader.Parameters),
                SpawnContentInLayout(RenameDescription, RenameDescription.Parameters),
                SpawnContentInLayout(RenameButton, RenameButton.Parameters),
                SpawnContentInLayout(MakeoverIcon, MakeoverIcon.Parameters),
                SpawnContentInLayout(MakeoverHeader, MakeoverHeader.Parameters),
                SpawnContentInLayout(MakeoverDescription, MakeoverDescription.Parameters),
                SpawnContentInLayout(MakeoverButton, MakeoverButton.Parameters)
                );
        }

        /// <summary>
        /// Opens the makeover screen as the profile's Customize does: to use a makeover item held
        /// in the inventory, or else to buy one.
        /// </summary>
        private void OnMakeoverButtonPressed()
        {
            // Fewer than one item in stock means buy-and-use mode, so a count of 0 gives true and
            // a count of 2 gives false.
            bool buyAndUse = Systems.Get<InventorySystem>().GetConsumableCountById(_makeoverConsumableId.Id) < 1;
            EventsManager.SendEvent(new OpenScreen().Set(_makeoverScreen.AssetName, new HeroMakeoverScreenParameters(_makeoverConsumableId.Id, buyAndUse)));
        }

        private void OnRenameButtonPressed()
        {
            Systems.Get<HeroSystem>().OpenRenameDialog();
        }
    }
}
