/*
 * Clickable world marker for a mining camp. It tints its fill and outline images by attribution
 * and, when clicked, raises the march-clicked event with the march id it was given.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

public class MiningCampComponent : MonoBehaviour, IWorldObjectClickable
{
    #region Member fields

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
        get
        {
            // Fixed click priority of 3 relative to other clickable world objects.
            return 3;
        }
    }

    public long Id
    {
        get
        {
            return _marchId;
        }
    }

    public bool BlocksRaycasts => true;
    #endregion Member fields

    public void SetVeinAttribution(Attribution attribution)
    {
        AttibutionImageFill.color    = _attributionColors[attribution].Color;
        AttibutionImageOutline.color = _attributionColors[attribution].ColorOutline;
    }

    public void SetMarchId(long marchId)
    {
        // Until this is called, the click event carries the default id 0.
        _marchId = marchId;
    }

    public void OnWorldObjectClicked(InputEvent eventData)
    {
        EventsManager.SendEvent(new MarchClickedEvent().Set(_marchId));
    }
}
