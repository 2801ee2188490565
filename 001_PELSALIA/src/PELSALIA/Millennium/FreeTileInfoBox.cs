using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    ///     InfoBox for free map tiles, such as plains or mines. Its affirmative button starts a gather march; the
    ///     secondary button is only interactable where teleporting to this tile type is allowed.
    /// </summary>
    public class FreeTileInfoBox : InfoBoxWidget
    {
        /// <summary>
        /// The teleport button is optional in the action bar, so it is configured only when it
        /// exists.
        /// </summary>
        protected override IPromise InitializeData()
        {
            return base.InitializeData().Then(() =>
            {
                if (GetButton(InfoBoxButtonType.Teleport) != null)
                {
                    // Interactability depends on the tile type, via the teleport manager.
                    GetButton(InfoBoxButtonType.Teleport).Interactable =
                        Systems.Get<WorldMapSystem>().TeleportManager.CanTeleportTo(Model.WorldMapObjectType);
                }
            }, null);
        }

        /// <summary>
        /// The gather march is set up on this tile's coordinates, then the info box is closed.
        /// </summary>
        protected void OnAffirmativeButtonPressed()
        {
            Systems.Get<MarchSystem>().MarchSetupHelper
                .SetupMarch(MarchType.MARCH_GATHER, Model.Coordinates);
            EventsManager.SendEvent(new CloseInfoBoxEvent());
        }
    }
}
