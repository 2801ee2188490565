/*
 * Tracks player profiles from network events. On login it asks for the local player's profile; it
 * keeps the stats of every profile answer but keeps the full data only when the answer is for the
 * local player, then updates that data's icon and status as equip and status-change events arrive.
 * When the balancing config downloads, it indexes the player-image durables by id, and the sprite
 * lookup uses that index with the helper's default id as a fallback. Its stat-list builders group
 * visible stats of the chosen types into category entries, and its open methods send screen and
 * dialog events using asset names from the helper. SetHelper must be called before any member that
 * reads SystemHelper.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Account.Widgets;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Hero.UI.Screens;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Durables.Metadata;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.PlayerProfile
{
    /// <summary>
    /// Keeps the last profile received and the local player's own one, the player images a
    /// profile can show, and opens the profile screens and dialogs through the helper's assets.
    /// Builds the stat lists of the profile, hero and alliance screens from the profile stats
    /// metadata.
    /// </summary>
    public class PlayerProfileSystem : MonoBehaviour, ISystem
    {
        /// <summary>
        /// Serialized metadata that the id lookup, the information rows and the first list builder
        /// scan; its array order sets the order of their rows.
        /// </summary>
        [SerializeField]
        [NotNull]
        private StatsMetadata _statsMetadata = null;

        /// <summary>
        /// Keyed by durable id, and the indexer write means a repeated id in the config keeps the
        /// last durable seen.
        /// </summary>
        private readonly Dictionary<int, DurableWod> _playerImageDurableWods = new Dictionary<int, DurableWod>();

        public PlayerProfileSystemHelper SystemHelper { get; private set; }

        /// <summary>
        /// The local player's profile as last received; null until the query sent at login is
        /// answered.
        /// </summary>
        public PlayerProfileData CurrentPlayerLastSavedProfileData { get; private set; }

        /// <summary>
        /// Stats of the last profile received, whoever it belongs to.
        /// </summary>
        public List<IValueStat> LastProfileStats { get; private set; }

        /// <summary>
        /// Player images by durable id, filled when the balancing config arrives.
        /// </summary>
        public Dictionary<int, DurableWod> PlayerImageDurableWods
        {
            get { return _playerImageDurableWods; }
        }

        /// <summary>
        /// Falls back to the helper's default id until the local profile arrives, so it reads
        /// SystemHelper in that case.
        /// </summary>
        public int PlayerEquippedIconId
        {
            get { return CurrentPlayerLastSavedProfileData != null ? CurrentPlayerLastSavedProfileData.VisualWodId : SystemHelper.DefaultPlayerProfileIconId; }
        }

        /// <summary>
        /// Empty rather than null before the local profile is known.
        /// </summary>
        public string CurrentStatusMessage
        {
            get { return CurrentPlayerLastSavedProfileData != null ? CurrentPlayerLastSavedProfileData.Status : string.Empty; }
        }

        /// <summary>
        /// All four listeners are removed together in OnDestroy.
        /// </summary>
        public void AwakeSystem()
        {
            this.Listeners()
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                .Add<PlayerProfileQueryReceivedEvent>(OnProfileQueryReceived)
                .Add<ProfileIconEquippedEvent>(OnProfileIconEquipped)
                .Add<ProfileStatusChangeCompleteEvent>(OnProfileStatusChangeComplete);
        }

        public void PostAwakeSystem()
        {
            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(SetGameConfig);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        public void SetHelper(PlayerProfileSystemHelper helper)
        {
            SystemHelper = helper;
        }

        private void SetGameConfig(GameConfigScriptable config)
        {
            // Nothing clears the dictionary first, so ids from an earlier download stay and
            // matching ids are overwritten.
            DurableWod[] durables = config.GameConfig.Durables;
            for (int i = 0; i < durables.Length; i++)
            {
                if (durables[i].DurableCategory == DurableCategory.PlayerImage)
                {
                    _playerImageDurableWods[durables[i].Id] = durables[i];
                }
            }
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            // Requests the local player's own profile by account id after each login.
            EventsManager.SendEvent(new PlayerProfileQueryRequestEvent(Systems.Get<AccountSystem>().PlayerId));
        }

        private void OnProfileQueryReceived(PlayerProfileQueryReceivedEvent eventData)
        {
            // Taken from every answer, including other players' profiles, so it always holds the
            // stats of the most recently received profile.
            LastProfileStats = eventData.Data.ProfileStats;
            // Only the local player's answer replaces the saved data, so viewing someone else's
            // profile leaves it as it was.
            if (eventData.Data.PlayerId == Systems.Get<AccountSystem>().PlayerId)
            {
                CurrentPlayerLastSavedProfileData = eventData.Data;
            }
        }

        private void OnProfileIconEquipped(ProfileIconEquippedEvent eventData)
        {
            // Dropped if the local profile has not arrived yet, since there is no object to
            // update.
            if (CurrentPlayerLastSavedProfileData != null)
            {
                CurrentPlayerLastSavedProfileData.VisualWodId = eventData.IconWodId;
            }
        }

        private void OnProfileStatusChangeComplete(ProfileStatusChangeCompleteEvent eventData)
        {
            if (CurrentPlayerLastSavedProfileData != null)
            {
                CurrentPlayerLastSavedProfileData.Status = eventData.StatusMessage;
            }
        }

        /// <summary>
        /// An image id the config does not know shows the default player image.
        /// </summary>
        public string GetSpriteIdByIconId(int iconId)
        {
            DurableWod durable;
            // Tries the requested id, then the default id. If id 7 is absent and the default 1 is
            // present, the result is the sprite for durable 1; if both are absent, the result is
            // an empty string.
            if (!_playerImageDurableWods.TryGetValue(iconId, out durable) &&
                !_playerImageDurableWods.TryGetValue(SystemHelper.DefaultPlayerProfileIconId, out durable))
            {
                return string.Empty;
            }
            // The sprite id is the durable's name passed through the icon affix format.
            return Systems.Get<IAffixesHolder>().Affixes.Icon.Format(durable.Name);
        }

        public ProfileStatsAndBoostsWod GetProfileStatById(int id)
        {
            // Linear search that returns null when no metadata stat has the id; the display-entry
            // builder skips on that null.
            return Array.Find(_statsMetadata.ProfileStatsAndBoosts, stat => stat.Id == id);
        }

        /// <summary>
        /// One category entry per metadata category, in metadata order, holding the visible stats
        /// of the given types that the list has a value for.
        /// </summary>
        public List<object> CreateStatSetEntries(List<IValueStat> statList, List<ProfileStatsAndBoostType> types, Widget categoryItemPrefab)
        {
            // categories keeps the output order, while categoryByName finds an existing category
            // with a single lookup.
            var categories = new List<object>();
            var categoryByName = new Dictionary<string, CategoryEntryListEntryParameters>();
            for (int i = 0; i < _statsMetadata.ProfileStatsAndBoosts.Length; i++)
            {
                ProfileStatsAndBoostsWod profileStat = _statsMetadata.ProfileStatsAndBoosts[i];
                // Each metadata stat takes the first list value with its id, so list values whose
                // id is not in the metadata are never shown.
                IValueStat valueStat = statList.Find(stat => stat.Id == profileStat.Id);
                // A stat that is visible and of a listed type but missing from statList is
                // skipped, so no empty rows or empty categories appear.
                if (valueStat == null || !profileStat.Visibility || !types.Contains(profileStat.Type))
                {
                    continue;
                }
                AddToCategory(categories, categoryByName, profileStat.Category, categoryItemPrefab,
                    new PlayerProfileStatEntryParameters { ValueStat = valueStat, ProfileStatWod = profileStat });
            }
            return categories;
        }

        /// <summary>
        /// As above, for stats already folded into display entries (boosts with their modifiers).
        /// </summary>
        public List<object> CreateStatSetEntries(List<StatDisplayEntry> displayEntries, List<ProfileStatsAndBoostType> types, Widget categoryItemPrefab)
        {
            var categories = new List<object>();
            var categoryByName = new Dictionary<string, CategoryEntryListEntryParameters>();
            // Here the display entries drive the order, so rows follow the caller's list rather
            // than the metadata order.
            for (int i = 0; i < displayEntries.Count; i++)
            {
                ProfileStatsAndBoostsWod profileStat = GetProfileStatById(displayEntries[i].StatId);
                // An unknown stat id yields null and is skipped in the same way as a hidden stat
                // or an unlisted type.
                if (profileStat == null || !profileStat.Visibility || !types.Contains(profileStat.Type))
                {
                    continue;
                }
                AddToCategory(categories, categoryByName, profileStat.Category, categoryItemPrefab,
                    new PlayerProfileStatEntryParameters { ProfileStatWod = profileStat, DisplayEntry = displayEntries[i] });
            }
            return categories;
        }

        private static void AddToCategory(List<object> categories, Dictionary<string, CategoryEntryListEntryParameters> categoryByName, string category, Widget categoryItemPrefab, PlayerProfileStatEntryParameters entry)
        {
            CategoryEntryListEntryParameters categoryEntry;
            // A category is created on first use and appended, so categories come out in the order
            // their first stat is met; for stats in categories A, B, A the result is A with two
            // entries, then B with one.
            if (!categoryByName.TryGetValue(category, out categoryEntry))
            {
                // Every category shares the same item prefab that the caller passed in.
                categoryEntry = new CategoryEntryListEntryParameters { HeaderText = category, Entries = new List<object>(), CategoryItemPrefab = categoryItemPrefab };
                categoryByName[category] = categoryEntry;
                categories.Add(categoryEntry);
            }
            categoryEntry.Entries.Add(entry);
        }

        /// <summary>
        /// One row per visible stat of the type: its name and its description.
        /// </summary>
        public List<object> GetInformationTableEntryParameters(ProfileStatsAndBoostType type)
        {
            var localizationSystem = Systems.Get<LocalizationSystem>();
            var affixes = Systems.Get<IAffixesHolder>().Affixes;
            var rows = new List<object>();
            for (int i = 0; i < _statsMetadata.ProfileStatsAndBoosts.Length; i++)
            {
                ProfileStatsAndBoostsWod profileStat = _statsMetadata.ProfileStatsAndBoosts[i];
                // Unlike the stat lists, this builder needs no values; it lists every visible stat
                // of the type.
                if (profileStat.Visibility && profileStat.Type == type)
                {
                    // The name and description keys both come from the stat's Name through two
                    // different affix formats and are then localized.
                    rows.Add(new InformationDialogTableEntryParameters().Set(
                        localizationSystem.Text(affixes.Name.Format(profileStat.Name)),
                        localizationSystem.Text(affixes.Description.Format(profileStat.Name))));
                }
            }
            return rows;
        }

        public void OpenPlayerProfileScreen(long playerId)
        {
            // Opens the tabbed profile screen for any player id, not only the local player.
            EventsManager.SendEvent(new OpenScreenWithTabs().Set(SystemHelper.PlayerProfileScreenAsset.AssetName, new PlayerProfileScreenParameters().Set(playerId)));
        }

        public void OpenChangeVisualScreen()
        {
            EventsManager.SendEvent(new OpenScreen().Set(SystemHelper.PlayerProfileChangeVisualScreenAsset.AssetName, new ScreenParameters()));
        }

        public void OpenChangeStatusDialog()
        {
            // The status dialog is opened with PlayerRenameDialogParameters as its parameter type.
            EventsManager.SendEvent(new OpenDialog().Set(SystemHelper.ChangeStatusDialogAsset.AssetName, new PlayerRenameDialogParameters()));
        }

        public void OpenViewHeroScreen(long playerId, string playerName, string heroName, int heroVisualId, int heroLevel, PlayerProfileData playerProfileData)
        {
            // Passes along the profile data given by the caller rather than the saved local data,
            // so another player's hero can be shown.
            EventsManager.SendEvent(new OpenScreen().Set(SystemHelper.PlayerProfileHeroScreenAsset.AssetName, new OtherPlayerHeroProfileScreenParameters
            {
                PlayerId = playerId,
                PlayerName = playerName,
                HeroName = heroName,
                HeroVisualId = heroVisualId,
                HeroLevel = heroLevel,
                PlayerProfileData = playerProfileData
            }));
        }
    }
}
