/*
 * Answers world-map queries for other code: display names with alliance tags,
 * own/ally/enemy/outlander attribution, object levels, owner and alliance ids, coordinate text,
 * vein extraction and timing values, and mercenary base metadata. In Start it registers itself
 * with WorldMapSystem and keeps that reference, so GetAttribution with coordinates and
 * GetVeinRemainingTime need Start to have run. The other systems are fetched lazily through
 * caching properties. Static balancing values come from the serialized metadata assets.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    public class WorldMapHelper : MonoBehaviour
    {
		[SerializeField, NotNull] private LocalizationKey _coordinatesLocKey;
		[SerializeField, NotNull] private LocalizationKey _allianceTagLocKey;
		[SerializeField, NotNull] private ProspectingMetadata _prospectingMetadata;

		[SerializeField, NotNull] private WorldmapObjectsMetaData _worldmapObjectsMetaData;

		[SerializeField]
		public WodIdAsset MercBaseResourceIconRange;
		[SerializeField]
		public WodIdAsset MercBaseResourceIconLevelToPlayer;
		[SerializeField]
		public WodIdAsset MercBasePlayerMiningRigLevel;

		private WorldMapSystem _worldMapSystem;
		private AccountSystem _accountSystem;
		private TrackerSystem _trackerSystem;
		private AllianceSystem _allianceSystem;
		private ProspectingSystem _prospectingSystem;


		/// <summary>
		/// Built on the first FindMercBaseWithWodId call and never rebuilt.
		/// </summary>
		private Dictionary<int, MercBase> _balancingMercBasesCache;


		/// <summary>
		/// Looks the system up in the Systems registry on first access and keeps it; the lookup is
		/// retried on each access while the result is still null. The three properties below follow
		/// the same pattern.
		/// </summary>
		private AccountSystem CachedAccountSystem
		{
			get
			{
				if (_accountSystem == null)
					_accountSystem = ElroRia.Moonshots.Shared.Systems.Get<AccountSystem>();
				return _accountSystem;
			}
		}

		private TrackerSystem CachedTrackerSystem
		{
			get
			{
				if (_trackerSystem == null)
					_trackerSystem = ElroRia.Moonshots.Shared.Systems.Get<TrackerSystem>();
				return _trackerSystem;
			}
		}

		private AllianceSystem CachedAllianceSystem
		{
			get
			{
				if (_allianceSystem == null)
					_allianceSystem = ElroRia.Moonshots.Shared.Systems.Get<AllianceSystem>();
				return _allianceSystem;
			}
		}

		private ProspectingSystem CachedProspectingSystem
		{
			get
			{
				if (_prospectingSystem == null)
					_prospectingSystem = ElroRia.Moonshots.Shared.Systems.Get<ProspectingSystem>();
				return _prospectingSystem;
			}
		}


		private void Start()
        {
            _worldMapSystem = Moonshots.Shared.Systems.Get<WorldMapSystem>();
            _worldMapSystem.SetHelper(this);
        }

        /// <summary>
        /// Falls back to the id as text, for example "42", when the player is untracked or has no
        /// name. The own player's name and alliance come from the account and alliance systems;
        /// other players' come from the tracker. A tag is added only when the alliance is known and
        /// has a non-empty tag.
        /// </summary>
        public string GetPlayerName(long playerId, bool showAllianceTag = true)
        {
			long allianceId = 0;
			AllianceSystem allianceSystem = CachedAllianceSystem;
			string playerName = playerId.ToString();

			long ownPlayerId = CachedAccountSystem.PlayerId;
			if (playerId == ownPlayerId)
			{
				playerName = CachedAccountSystem.PlayerName;

				if (allianceSystem.PlayerAlliance != null)
				{
					allianceId = allianceSystem.PlayerAlliance.AllianceId;
				}
			}
			else
			{
				Com.Elroria.Millennium.Protobuf.Player.Player player = CachedTrackerSystem.Get<Com.Elroria.Millennium.Protobuf.Player.Player>(playerId);
				// A tracked player with an empty name also keeps alliance id 0, so no tag is
				// shown.
				if (player != null && (!string.IsNullOrEmpty(player.Name)))
				{
					playerName = player.Name;
					allianceId = player.AllianceId;
				}
			}

			if (allianceId != 0 && showAllianceTag)
			{
				string allianceTag = string.Empty;
				Com.Elroria.Millennium.Protobuf.Alliance.Alliance alliance = allianceSystem.GetAlliance(allianceId);
				if (alliance != null)
				{
					allianceTag = alliance.AllianceTag;
				}


				if (!string.IsNullOrEmpty(allianceTag))
				{
					return _allianceTagLocKey.Text(allianceTag, playerName);
				}
			}

			return playerName;
        }

        /// <summary>
        /// Checks run in order of precedence. The own player is Own even outside the home region.
        /// Any other owner whose given coordinates lie in a region other than the player base's is
        /// Outlander. Tracked players are Ally only when both share a non-zero alliance, otherwise
        /// Enemy. Id 0 or an untracked player stays Unknown.
        /// </summary>
        public Attribution GetAttribution(long playerId, WorldMapCoordinates coordinates = null)
        {
            var attribution = Attribution.Unknown;
            
            var primaryPlayerId = CachedAccountSystem.PlayerId;

            if (primaryPlayerId == playerId)
            {
                attribution = Attribution.Own;
            }
            else if (coordinates != null && coordinates.RegionId != _worldMapSystem.PlayerBasePosition.RegionId)
            {
                attribution = Attribution.Outlander;
            }
            else if (playerId != 0)
            {
                var trackedPlayer = CachedTrackerSystem.Get<Com.Elroria.Millennium.Protobuf.Player.Player>(playerId);
                if (trackedPlayer != null)
                {
                    var primaryId = CachedAllianceSystem.AllianceId;
                    attribution = primaryId != 0 && primaryId == trackedPlayer.AllianceId
                        ? Attribution.Ally
                        : Attribution.Enemy;
                }
            }
            return attribution;
        }

        /// <summary>
        /// Returns the level of the metadata entry for the wod id, or 0 when there is none.
        /// </summary>
        private int GetVeinLevel(int wodId)
        {
            var veinLevel = GameConfig.GetItem(_prospectingMetadata.VeinLevelsAndQualities, wodId);
            return veinLevel != null ? veinLevel.Level : 0;
        }

        private int GetTreasureLevel(int wodId)
        {
            var veinLevel = GameConfig.GetItem(_prospectingMetadata.VeinLevelsAndQualities, wodId);
            return veinLevel != null ? veinLevel.Level : 0;
        }

        /// <summary>
        /// The first non-null data block decides, in the order written. Unrevealed objects parse a
        /// textual level, and a failed parse leaves 0 because TryParse zeroes its out value.
        /// </summary>
        public int GetLevel(WorldMapObject worldMapObject)
        {
			var level = 0;
			if (worldMapObject == null)
			{
				return level;
			}

			if (worldMapObject.PlayerBaseData != null)
			{
				level = worldMapObject.PlayerBaseData.Level;
			}
			else if (worldMapObject.MercenaryBaseData != null)
			{
				var data = worldMapObject.MercenaryBaseData;
				level = data.Level;
			}
			else if (worldMapObject.RevealedTreasureData != null)
			{
				level = GetTreasureLevel(worldMapObject.RevealedTreasureData.LevelAndQualityWodId);
			}
			else if (worldMapObject.RevealedVeinData != null)
			{
				level = GetVeinLevel(worldMapObject.RevealedVeinData.LevelAndQualityWodId);
			}
			else if (worldMapObject.UnrevealedTreasureData != null)
			{
				int.TryParse(CachedProspectingSystem.GetUnrevealedObjectData(worldMapObject).Level, out level);
			}
			else if (worldMapObject.UnrevealedVeinData != null)
			{
				int.TryParse(CachedProspectingSystem.GetUnrevealedObjectData(worldMapObject).Level, out level);
			}

			return level;
        }

        /// <summary>
        /// Only player bases and encampments have an owner; every other object, and null, yields 0.
        /// </summary>
        public long GetPlayerId(WorldMapObject worldMapObject)
        {
            var playerId = 0L;
            if(worldMapObject != null)
            {
                if (worldMapObject.PlayerBaseData != null)
                {
                    playerId = worldMapObject.PlayerBaseData.OwnerId;
                }
                else if (worldMapObject.EncampmentData != null)
                {
                    playerId = worldMapObject.EncampmentData.OwnerId;
                }
            }

            return playerId;
        }

        /// <summary>
        /// Returns 0 when the tracker has no Player for the owner id.
        /// </summary>
        public long GetAllianceId(WorldMapObject worldMapObject)
        {
            var playerId = GetPlayerId(worldMapObject);
            
            return CachedTrackerSystem.Get<Com.Elroria.Millennium.Protobuf.Player.Player>(playerId)?.AllianceId ?? 0;
        }

        /// <summary>
        /// True for the player's own objects, or for objects whose owner shares a non-zero alliance
        /// with the player.
        /// </summary>
        public bool IsAlly(WorldMapObject worldMapObject)
        {
            var playerId = GetPlayerId(worldMapObject);
            var allianceId = GetAllianceId(worldMapObject);
            
            return playerId == CachedAccountSystem.PlayerId ||
                   (allianceId != 0 && allianceId == CachedAllianceSystem.AllianceId);
        }

        /// <summary>
        /// Coordinates must not be null; region, X and Y are passed to the localized format in that
        /// order.
        /// </summary>
        public string GetCoordinatesString(WorldMapCoordinates coordinates)
        {
            return _coordinatesLocKey.Text(coordinates.RegionId, coordinates.X, coordinates.Y);
        }

        /// <summary>
        /// Defaults to a coefficient of 1 for null or non-vein objects, or when no metadata entry
        /// has a matching Id.
        /// </summary>
        public double GetUnobtainiumExtractionRateCoef(WorldMapObject worldMapObject)
        {
            double unobtainiumExtractionRateCoef = 1;

            if (worldMapObject != null && worldMapObject.RevealedVeinData != null)
            {
	            var veinLevelAndQualityWods = _prospectingMetadata.VeinLevelsAndQualities;
	            var veinLevelAndQualityWod = Array.Find(veinLevelAndQualityWods, levelAndQuality =>
	            {
		            return levelAndQuality.Id == worldMapObject.RevealedVeinData.LevelAndQualityWodId;
	            });
	            if (veinLevelAndQualityWod != null)
	            {
		            unobtainiumExtractionRateCoef = veinLevelAndQualityWod.UnobtainiumExtractionRateCoef;
	            }
            }

            return unobtainiumExtractionRateCoef;
        }

        /// <summary>
        /// Duration minus elapsed time minus the time since the model's UpdateTime, floored at 0.
        /// For example, 3600 - 600 - 100 = 2900. Mercenary-base veins also read RevealedVeinData,
        /// so it must be set for them too.
        /// </summary>
        public double GetVeinRemainingTime(WorldMapObject worldMapObject)
        {
            double remainingTime = 0;
            var type = _worldMapSystem.GetObjectType(worldMapObject);
            if (type == WorldMapObjectType.RevealedVein || type == WorldMapObjectType.MercenaryBaseVein)
            {
                double objectlatency = 0;
                var worldObjectModel = _worldMapSystem.GetModel(worldMapObject.Position);
                if (worldObjectModel != null)
                {
                    objectlatency = TimestampUtil.CurrentTime - worldObjectModel.UpdateTime;
                }

                var duration = worldMapObject.RevealedVeinData.SecondsDuration;
                var elapsed = worldMapObject.RevealedVeinData.SecondsSinceStart;
                remainingTime = Math.Max(duration - elapsed - objectlatency, 0);
            }
            return remainingTime;
        }

        /// <summary>
        /// The first call indexes all merc bases by Id; a repeated Id keeps the last entry. Unknown
        /// ids return null.
        /// </summary>
        public MercBase FindMercBaseWithWodId(int mercenaryBaseWodId)
        {
            if (_balancingMercBasesCache == null)
            {
                var mercBases = _worldmapObjectsMetaData.MercBases;
                int mercBaseCount = mercBases.Length;
                _balancingMercBasesCache = new Dictionary<int, MercBase>(mercBaseCount);
                for (int i = 0; i < mercBaseCount; i++)
                {
                    MercBase mercBase = mercBases[i];
                    _balancingMercBasesCache[mercBase.Id] = mercBase;
                }
            }
            _balancingMercBasesCache.TryGetValue(mercenaryBaseWodId, out MercBase findMercBase);
            return findMercBase;
        }
    }

}
