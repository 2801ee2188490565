/*
 * Turns a clicked text link into a GoToEvent and builds link text for world map positions and URL
 * links. It listens for clicks from AwakeSystem on and drops all listeners in OnDestroy. Every
 * built link fills the serialized format with the link colour as RGBA hex, the link id and the
 * visible text, in that order.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.UI;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.TextLink
{
	public sealed class TextLinkSystem : MonoBehaviour, ISystem
	{
		[SerializeField] private string _linkFormat;
		[SerializeField] private ColorReference _linkColor;
		[SerializeField] private LocalizationKey _positionLocalizationKey;
		
		public void AwakeSystem()
		{
			AddListeners();
		}
		
		private void AddListeners()
		{
			this.Listeners().Add<TextLinkClickedEvent>(OnTextLinkClickedEvent);
		}
		
		/// <summary>
		/// The id is parsed twice: once for the enum action and once for the integer that goes with
		/// it.
		/// </summary>
		private void OnTextLinkClickedEvent(TextLinkClickedEvent eventData)
		{
			var action = TextLinkData.ParseAction(eventData.LinkId);
			var data = TextLinkData.ParseData(eventData.LinkId);
			
			EventsManager.SendEvent(new GoToEvent().Set(action, data));
		}

		public void PostAwakeSystem()
		{
		}
		
		private void OnDestroy()
		{
			this.Listeners().RemoveAll();
		}

		public string CreateTextLink(WorldMapPosition worldMapPosition, LocalizationKey overrideKey = null)
		{
			// For a map link, the integer is the tile index that WorldMapSystem computes for the
			// position's coordinates.
			var linkId = TextLinkData.CreateLink(GoToType.GoToWorldMapPosition, Systems.Get<WorldMapSystem>().GetTileIndex((WorldMapCoordinates) worldMapPosition));
			
			// A null key falls back to the serialized position key, which is given the region id,
			// X and Y.
			overrideKey = overrideKey == null ? _positionLocalizationKey : overrideKey;
			var highlightText = overrideKey.Text(worldMapPosition.RegionId, worldMapPosition.TilePosition.X, worldMapPosition.TilePosition.Y);
			return string.Format(_linkFormat, _linkColor.Value.ToRgbaHex(), linkId, highlightText);
		}
		
		public string CreateTextLink(UrlLinkType url, LocalizationKey highlightText)
		{
			// For a URL link, the enum value is cast to int and stored as the link data.
			var linkId = TextLinkData.CreateLink(GoToType.GoToUrlLink, (int) url);
			return string.Format(_linkFormat, _linkColor.Value.ToRgbaHex(), linkId, highlightText.Text());
		}
	}
}
