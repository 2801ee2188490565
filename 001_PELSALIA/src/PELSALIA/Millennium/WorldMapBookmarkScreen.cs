/*
 * The plain bookmark screen, with no extra parameters. Its only addition is an information widget,
 * spawned as the header before the filters and the list.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    public class WorldMapBookmarkScreen : WorldMapBookmarkScreenBase<ScreenParameters>
    {
        [SerializeField] [SlotConstrain(typeof(InformationWidget))]
        protected InformationSlotContent Information;

        protected override IPromise SpawnHeader()
        {
            return SpawnContentInLayout(Information, Information.Parameters);
        }
    }
}
