/*
 * Connects scene-configured hero settings to the hero system and keeps the hero's in-base or
 * in-march status current. On Start it registers itself with the hero system, computes the status
 * once, and then recomputes it whenever the player's marches update. Sprite and 3D model ids are
 * built by formatting affix templates with a visual id, and the default visual is the first
 * configured model id. All listeners are removed when the object is destroyed.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.Hero;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class HeroSystemHelper : MonoBehaviour
	{
		[SerializeField] public WodIdAsset HeroRenameConsumableWodId;
		
		[SerializeField] public AssetReference HeroScreen;
		[SerializeField] public AssetReference HeroSkillsTab;
		[SerializeField] public AssetReference LevelUpDialog;
		
		[SerializeField] public List<WodIdAsset> HeroModelIds;

		[SerializeField] public int HeroExpId = 580001;
		[SerializeField] public int HeroSkillPointsId = 580002;

		[SerializeField] public string DefaultHeroName = "Abraham";
		
		[Header("Notifications")]
		[SerializeField] public WodIdAsset NotificationHeroChangeName;
		[SerializeField] public WodIdAsset NotificationHeroChangePreset;
		[SerializeField] public WodIdAsset NotificationHeroChangeVisual;

		private HeroSystem _heroSystem;

		private void Start()
		{
			_heroSystem = Systems.Get<HeroSystem>();
			// Registration has to happen before UpdateHeroStatus runs, because that method and the
			// hero system both rely on _heroSystem being set.
			_heroSystem.SetSystemHelper(this);
			
			// For the case that we are going back in and the other march has returned
			UpdateHeroStatus();
			
			this.Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent);
		}

		private void OnDestroy() => this.Listeners().RemoveAll();

		private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
		{
			// Recomputes only for updates to the player's own marches, and only once both a hero
			// id and a player id are known, meaning neither is 0.
			if (eventData.PlayerMarchesUpdated && _heroSystem.HeroId != 0 && GetPlayerId() != 0)
			{
				UpdateHeroStatus();				
			}
		}

		public void UpdateHeroStatus()
		{
			var marchSystem = Systems.Get<MarchSystem>();
			// Defaults to InBase and stays there when the player has no marches or none of them
			// matches.
			var newHeroStatus = HeroStatus.InBase;

			var playerMarches = marchSystem.GetPlayerMarches();
			for (int i = 0; i < playerMarches.Count; i++)
			{
				MarchData marchData = playerMarches[i].MarchData;
				
				// A march matches if it is of type Mt14, whatever hero it carries, or if its
				// private data names this hero. Marches without private data can match only
				// through their type.
				if (marchData.Type == MarchType.Mt14 || (marchData.PrivateData != null && marchData.PrivateData.HeroId == _heroSystem.HeroId))
				{
					newHeroStatus = HeroStatus.InMarch;
					break;
				}
			}
			
			_heroSystem.HeroStatus = newHeroStatus;
		}
		
		private long GetPlayerId() => Systems.Get<AccountSystem>().PlayerId;

		/// <summary>
		/// Each id is made by formatting an affix template with the visual id, so the same visual
		/// id gives matching portrait, level-up and 3D model keys.
		/// </summary>
		public string GetHeroPortraitSpriteId(int visualWodId) => Systems.Get<IAffixesHolder>().Affixes.HeroIcon.Format(visualWodId);
		public string GetHeroLevelUpSpriteId(int visualWodId) => Systems.Get<IAffixesHolder>().Affixes.HeroLevelUp.Format(visualWodId);
		public string GetHero3DModelId(int visualWodId) => Systems.Get<IAffixesHolder>().Affixes.Hero3DModel.Format(visualWodId);
		/// <summary>
		/// Takes the first entry of HeroModelIds, so the list must contain at least one id, or List
		/// indexing will throw.
		/// </summary>
		public int GetDefaultHeroVisualWodId() => HeroModelIds[0].Id;
	}
}
