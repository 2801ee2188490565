using ElroRia.Moonshots.Shared;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PELSALIA.Millennium.TextLink
{
	/// <summary>
	/// On a label that shows text links (TextLinkSystem.CreateTextLink): a tap on a link sends its id.
	/// </summary>
	[RequireComponent(typeof(TMP_Text))]
	public sealed class TextLinkLabel : MonoBehaviour, IPointerClickHandler
	{
		public void OnPointerClick(PointerEventData eventData)
		{
			TMP_Text text = GetComponent<TMP_Text>();
			int linkIndex = TMP_TextUtilities.FindIntersectingLink(text, eventData.position, null);
			if (linkIndex != -1)
				EventsManager.SendEvent(new TextLinkClickedEvent().Set(text.textInfo.linkInfo[linkIndex].GetLinkID()));
		}
	}
}
