/*
 * A scene component that registers itself with the hero system on Awake. It supplies inspector-set
 * ids and asset references, plus helpers that format portrait and 3D model ids from a visual id.
 * It also derives the hero's status from march updates: if one of this player's marches carrying
 * the hero is removed, the status becomes InBase, and if one is updated, it becomes InMarch. All
 * listeners are removed on destroy.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.Hero;
using ElroRia.Moonshots.Shared;
using UnityEngine;

public class HeroSystemHelper : MonoBehaviour
{
  [SerializeField]
  public int HeroExpId = 580001;

  [SerializeField]
  public int HeroSkillPointsId = 580002;

  [SerializeField]
  public WodIdAsset HeroRenameConsumableWodId;

  [SerializeField]
  public string DefaultHeroName = "Abraham";

  [SerializeField]
  public AssetReference HeroScreen; //the page of the hero screen
  [SerializeField]
  public AssetReference HeroSkillsTab; //the page of the hero skills within the hero screen
  [SerializeField]
  public AssetReference LevelUpDialog; //the dialog for the level up

  [SerializeField]
  public List<WodIdAsset> HeroModelIds; //all hero 3d model visual ids possible to have

  private HeroSystem _heroSystem;


  /// <summary>
  /// Caches the hero system and hands it this helper before subscribing, so the system can use the
  /// helper once the listener is in place.
  /// </summary>
  void Awake()
  {
    _heroSystem = Systems.Get<HeroSystem>();
    _heroSystem.SetSystemHelper(this);
    this.Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent);
  }

  void OnDestroy()
  {
    this.Listeners().RemoveAll();
  }

  private long GetPlayerId()
  {
    return Systems.Get<AccountSystem>().PlayerId;
  }

  public string GetHeroPortraitSpriteId(int visualWodId)
  {
    return Systems.Get<IAffixesHolder>().Affixes.HeroIcon.Format(visualWodId);
  }

  public string GetHero3DModelId(int visualWodId)
  {
    return Systems.Get<IAffixesHolder>().Affixes.Hero3DModel.Format(visualWodId);
  }

  /// <summary>
  /// Returns the first listed model id, so HeroModelIds must hold at least one entry or the index
  /// throws.
  /// </summary>
  public int GetDefaultHeroVisualWodId()
  {
    return HeroModelIds[0].Id;
  }

  private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
  {
    // Acts only on updates to the player's own marches, and only once both a hero id and a player
    // id are nonzero.
    if (eventData.PlayerMarchesUpdated && _heroSystem.HeroId != 0 && GetPlayerId() != 0)
    {
      var marchSystem = Systems.Get<MarchSystem>();
      // Starts from the current status, so a hero found in no removed or updated march keeps it.
      HeroStatus updateHeroStatus = _heroSystem.HeroStatus;
      for(int i = 0; i < eventData.RemovedMarches.Count; ++i)
      {
        // A removed march is looked up in the march system by id; if the lookup returns null, that
        // entry is skipped.
        var removedMarch = marchSystem.GetMarch(eventData.RemovedMarches[i].MarchId);
        if(removedMarch != null && removedMarch.MarchData.PlayerId == GetPlayerId() && 
          removedMarch.MarchData.PrivateData != null && removedMarch.MarchData.PrivateData.HeroId == _heroSystem.HeroId)
        {
          updateHeroStatus = HeroStatus.InBase;
        }
      }

      // Updated marches are checked after removed ones, so if the hero appears in both lists,
      // InMarch wins.
      for (int i = 0; i < eventData.UpdatedMarches.Count; ++i)
      {
        var updatedMarch = eventData.UpdatedMarches[i].March;
        if (updatedMarch != null && updatedMarch.MarchData.PlayerId == GetPlayerId() && 
          updatedMarch.MarchData.PrivateData != null && updatedMarch.MarchData.PrivateData.HeroId == _heroSystem.HeroId)
        {
          updateHeroStatus = HeroStatus.InMarch;
        }
      }

      // The status is assigned on every qualifying event, even when it has not changed.
      _heroSystem.HeroStatus = updateHeroStatus;
    }

  }
}
