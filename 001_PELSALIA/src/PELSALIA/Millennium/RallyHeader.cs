/*
 * Header for a rally view that shows the player's alliance symbol next to a bookmark button. These
 * are spawned together with the base march entry content.
 */
using ElroRia.Millenium.Alliance;
using PELSALIA.Millennium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class RallyHeader : MarchEntryBase
    {
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField] protected ImageSlotContent Image;

        [SlotConstrain(typeof(InfoBoxBookmark))]
        [SerializeField] public SlotContent BookmarkButton;

        protected override IPromise InitializeData()
        {
            Image.Parameters.SpriteId = Systems.Get<AllianceSystem>().GetSymbolSpriteById(AllianceSystem.PlayerAlliance.AllianceSymbolWodId);
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Image, Image.Parameters),
                SpawnContentInLayout(BookmarkButton, new InfoBoxParameters().Set(null,WorldMapObjectType.Unknown, Systems.Get<MarchSystem>().GetMarchPosition(Model.March))));
        }
    }
}
