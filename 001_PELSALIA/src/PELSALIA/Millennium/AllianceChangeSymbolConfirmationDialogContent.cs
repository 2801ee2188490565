/*
 * Content widget that shows the alliance's current symbol beside the requested one. Both sprite
 * ids come from AllianceSystem: the current one from the player's alliance, the new one from the
 * passed id. Both images and both titles are then spawned together.
 */
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class AllianceChangeSymbolConfirmationDialogContent : Widget<AllianceChangeSymbolConfirmationDialogContentParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))] 
        protected ImageSlotContent OldSymbol;
        [SerializeField, SlotConstrain(typeof(ImageWidget))] 
        protected ImageSlotContent NewSymbol;

        [SerializeField, SlotConstrain(typeof(LabelWidget))] 
        protected LabelSlotContent NewSymbolTitle;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] 
        protected LabelSlotContent OldSymbolTitle;

        protected override IPromise InitializeData()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            var alliance = allianceSystem.PlayerAlliance;
            // The player's alliance must exist here, because its stored symbol id supplies the old
            // image.
            OldSymbol.Parameters.SpriteId = allianceSystem.GetSymbolSpriteById(alliance.AllianceSymbolWodId);
            NewSymbol.Parameters.SpriteId = allianceSystem.GetSymbolSpriteById(Model.NewSymbolId);
            
            // The titles use their slots' serialized parameters unchanged.
            return Promise.All(
                SpawnContentInLayout(OldSymbol, OldSymbol.Parameters),
                SpawnContentInLayout(NewSymbol, NewSymbol.Parameters),
                SpawnContentInLayout(NewSymbolTitle, NewSymbolTitle.Parameters),
                SpawnContentInLayout(OldSymbolTitle, OldSymbolTitle.Parameters));
        }
    }
}
