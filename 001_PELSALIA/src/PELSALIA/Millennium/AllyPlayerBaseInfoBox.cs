/*
 * Info box for an allied player's base. Its secondary button opens the reinforce dialog for this
 * world-map object with the reinforce march type, then disposes the info box.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class AllyPlayerBaseInfoBox : PlayerBaseInfoBox
    {
        [SerializeField] private AssetReference _reinforceDialog;

        protected void OnSecondaryButtonPressed()
        {
            var reinforceDialogParameters = new ReinforceDialogParameters().Set(Model.WorldMapObject.Id,
                MarchType.MARCH_REINFORCE);

            EventsManager.SendEvent(new OpenDialog().Set(_reinforceDialog.AssetName, reinforceDialogParameters, false));
            Dispose();
        }
    }
}
