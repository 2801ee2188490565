/*
 * A clickable marker for a gathering camp. Its fill and outline colours come from the attribution
 * colour table, and its Id is the march id set by the gathering display. A click raises a
 * march-clicked event with that id, the same event a vehicle click sends. The marker is always
 * clickable, always blocks raycasts and has a fixed priority of 3.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MiningCampComponent : MonoBehaviour, IWorldObjectClickable
    {
        public Image AttibutionImageFill;
        public Image AttibutionImageOutline;
        [SerializeField] private AttributionColors _attributionColors;

        private long _marchId;

        public bool IsClickable
        {
            get 
            {
                return true;
            }
        }

        public int Priority
        {
            get { return 3; }
        }

        public long Id
        {
            get { return _marchId; }
        }

        public bool BlocksRaycasts
        {
            get
            {
                return true;
            }
        }

        public void SetVeinAttribution(Attribution attribution)
        {
            // Fill and outline both come from the same attribution entry.
            AttibutionImageFill.color = _attributionColors[attribution].Color;
            AttibutionImageOutline.color = _attributionColors[attribution].ColorOutline;
        }

        public void SetMarchId(long marchId)
        {
            // Set on every gathering update, and also returned by Id.
            _marchId = marchId;
        }

        public void OnWorldObjectClicked(InputEvent eventData)
        {
            // Sends the stored id, which stays 0 until SetMarchId is called.
            EventsManager.SendEvent(new MarchClickedEvent().Set(_marchId));
        }
    }
}
