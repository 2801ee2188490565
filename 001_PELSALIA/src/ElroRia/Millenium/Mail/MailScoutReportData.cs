/*
 * Turns a scouting report's Details into widget parameter lists, one list per scouting module such
 * as resources, loot, buildings, troops, traps, commander and players. The constructor fetches the
 * module configuration for this report's Header from MailSystem; IsModuleShowed then combines that
 * configuration with each module's stage in Details to decide visibility.
 * GetListDataForModuleByType is the entry point: it builds a module's data once through
 * CreateDataForModule and caches it by type. The private helpers resolve ids through game systems
 * (stats, buildings, units, traps, heroes, localization) and funnel most grid entries through
 * GetGridListEntry, which formats quantity, level and count texts.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Military;
using PELSALIA.Millennium;
using PELSALIA.Millennium.TextLink;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Hero;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace ElroRia.Millenium.Mail
{
	public sealed class MailScoutReportData : MailReportData<ScoutingReport>
	{
		/// <summary>
		/// Pairs a building's characteristic id with its level so scouted buildings can be sorted
		/// by level before they are grouped and counted.
		/// </summary>
		private class TempBuildingSort
		{
			public int Id;
			public int Level;
		}

		/// <summary>
		/// Cache of built module data keyed by module type; filled on first request and never
		/// cleared in this class, so each type is built at most once per report.
		/// </summary>
		private readonly Dictionary<ScoutingListModuleType, ScoutingListReportData> _listModulesData;

		/// <summary>
		/// Resolved once in the constructor; its Modules collection is the first gate in
		/// IsModuleShowed, so a module type missing from it is never shown or built.
		/// </summary>
		public readonly ScoutingModulesConfiguration ModulesConfiguration;

		/// <summary>
		/// Only an aggressor's lost report depends on whether Details arrived; every other
		/// participant and status combination reports true, even when Details is null.
		/// </summary>
		public override bool HasDetails
		{
			get
			{
				if (ShortData.ParticipantType == ParticipantType.PT_AGGRESSOR && ShortData.Status == ReportStatus.LST_LOST)
				{
					return Details != null;
				}
				return true;
			}
		}

		public MailScoutReportData(Com.Elroria.Millennium.Protobuf.Mail.ReportMail mailData, Com.Elroria.Millennium.Protobuf.Mail.Category category)
			: base(mailData, category)
		{
			_listModulesData = new Dictionary<ScoutingListModuleType, ScoutingListReportData>();
			// Needs Header, which the base constructor sets up, so this lookup must follow the
			// base call.
			ModulesConfiguration = Systems.Get<MailSystem>().GetScoutingConfiguration(Header);
		}

		/// <summary>
		/// Returns null for hidden modules; otherwise the first call builds and caches the data,
		/// and later calls return the cached object even when a different entryPrefab is passed,
		/// since entryPrefab only matters to the troop modules on the first build.
		/// </summary>
		public ScoutingListReportData GetListDataForModuleByType(ScoutingListModuleType type, Widget entryPrefab)
		{
			if (IsModuleShowed(type))
			{
				if (!_listModulesData.ContainsKey(type))
				{
					_listModulesData.Add(type, CreateDataForModule(type, entryPrefab));
				}
				return _listModulesData[type];
			}
			return null;
		}

		/// <summary>
		/// Every module type here is also handled in IsModuleShowed, and this is reached only after
		/// that check, so the Details sub-module read in each branch is non-null and staged; a type
		/// outside the switch would return an empty ListParameters.
		/// </summary>
		private ScoutingListReportData CreateDataForModule(ScoutingListModuleType moduleType, Widget entryPrefab)
		{
			ScoutingListReportData scoutingListReportData = new ScoutingListReportData();
			scoutingListReportData.ListParameters = new List<object>();
			switch (moduleType)
			{
			case ScoutingListModuleType.Resources:
				// One grid listing every resource quantity, including the one that the Unobtanium
				// module also lists.
				scoutingListReportData.ListParameters.Add(new MailScoutingGridWidgetParameters
				{
					Entries = GetResources(Details.Resources)
				});
				break;
			case ScoutingListModuleType.PossibleLoot:
				scoutingListReportData.ListParameters.Add(new MailScoutingGridWidgetParameters
				{
					Entries = GetPossibleLoot(Details.InventoryLoot)
				});
				break;

            // Reads the same resource module as Resources, but GetUnobtanium keeps only the Vip
            // resource.
            case ScoutingListModuleType.Unobtanium:
                scoutingListReportData.ListParameters.Add(new MailScoutingGridWidgetParameters
                {
                    Entries = GetUnobtanium(Details.Resources)
                });
                break;

            case ScoutingListModuleType.TargetPlayer:
				// The target's position comes from ShortData rather than from Details.
				scoutingListReportData.ListParameters.Add(GetTargetPlayerData(Details.TargetPlayer, ShortData.Position));
				break;
			case ScoutingListModuleType.ReinforcingPlayers:
                // Adds one grid holding all reinforcing players, and still adds an empty grid when
                // there are no players.
                GetReinforcingPlayersData(Details.ReinforcingPlayers, ref scoutingListReportData);
				break;
			case ScoutingListModuleType.CommanderInfo:
				scoutingListReportData.ListParameters.Add(GetCommanderParameters(Details.Commander));
				break;
			case ScoutingListModuleType.CommanderBoosts:
				// Each boost becomes its own string entry, so AddRange is used instead of wrapping
				// the entries in a grid.
				scoutingListReportData.ListParameters.AddRange(GetCommanderBoostsParameters(Details.Commander.Boosts));
				break;
			case ScoutingListModuleType.CommanderEquipmentBoosts:
				scoutingListReportData.ListParameters.AddRange(GetComnmanderEquipmentBoostsParameters(Details.Commander.EquipmentBoosts));
				break;
			case ScoutingListModuleType.Buildings:
			{
                    // The building entries are filled in place through the ref list, then wrapped
                    // in a single grid.
                    List<object> buildingEntries = new List<object>();
                    CreateBuildingList(Details.Buildings, ref buildingEntries);
                    scoutingListReportData.ListParameters.Add(new MailScoutingGridWidgetParameters
                    {
                        Entries = buildingEntries
                    });
                    break;
			}
			case ScoutingListModuleType.DefendingTroops:
				// The formatted "UNIT" or "TRAP" icon is used only in the fallback path, when the
				// module lists unit classes without exact units.
				GetTroopsGridData(Details.DefendingTroops, Systems.Get<UnitsSystem>(), Systems.Get<IAffixesHolder>().Affixes.TaskIconName.Format("UNIT"), ref scoutingListReportData, entryPrefab);
				break;
			case ScoutingListModuleType.Traps:
				// Traps resolve through TrapsSystem, so their ids are looked up among trap assets
				// instead of unit assets.
				GetTroopsGridData(Details.WallTraps, Systems.Get<TrapsSystem>(), Systems.Get<IAffixesHolder>().Affixes.TaskIconName.Format("TRAP"), ref scoutingListReportData, entryPrefab);
				break;
			case ScoutingListModuleType.ReinforcingTroops:
				GetTroopsGridData(Details.ReinforcingTroops, Systems.Get<UnitsSystem>(), Systems.Get<IAffixesHolder>().Affixes.TaskIconName.Format("UNIT"), ref scoutingListReportData, entryPrefab);
				break;
			}
			return scoutingListReportData;
		}

		/// <summary>
		/// Keeps only resources whose model is the very object held in millenniumStatsSystem.Vip
		/// (reference comparison); the model's NameId is passed as the icon and the background icon
		/// is off.
		/// </summary>
		private static List<object> GetUnobtanium(ResourceModule module)
		{
			MillenniumStatsSystem millenniumStatsSystem = Systems.Get<MillenniumStatsSystem>();
			List<object> list = new List<object>();
			for (int i = 0; i < module.Resources.Count; i++)
			{
				Com.Elroria.Millennium.Protobuf.Commons.Quantity quantity = module.Resources[i];
				ResourceModel resourceModelByStatId = millenniumStatsSystem.GetResourceModelByStatId(quantity.WodId);
				if (resourceModelByStatId == millenniumStatsSystem.Vip)
				{
					list.Add(GetGridListEntry(resourceModelByStatId.NameId, resourceModelByStatId.Name, quantity.Amount, false, 1, false));
				}
			}
			return list;
		}

		/// <summary>
		/// Unfiltered: one entry per quantity in the module, in the module's order, with the
		/// model's NameId as icon and no background icon.
		/// </summary>
		private static List<object> GetResources(ResourceModule module)
		{
			MillenniumStatsSystem millenniumStatsSystem = Systems.Get<MillenniumStatsSystem>();
			List<object> list = new List<object>();
			for (int i = 0; i < module.Resources.Count; i++)
			{
				Com.Elroria.Millennium.Protobuf.Commons.Quantity quantity = module.Resources[i];
				ResourceModel resourceModelByStatId = millenniumStatsSystem.GetResourceModelByStatId(quantity.WodId);
                list.Add(GetGridListEntry(resourceModelByStatId.NameId, resourceModelByStatId.Name, quantity.Amount, false, 1, false));
			}
			return list;
		}

        /// <summary>
        /// One reward entry per inventory id, passed an amount of 0.0 and an empty number text, so
        /// the entries carry no quantity.
        /// </summary>
        private static List<object> GetPossibleLoot(InventoryLootModule module)
        {
            List<object> list = new List<object>();
            for (int i = 0; i < module.InventoryWodId.Count; i++)
            {
                int inventoryWod = module.InventoryWodId[i];
                list.Add(new OneTimeRewardEntryParameters().Set(inventoryWod, 0.0, string.Empty));
            }
            return list;
        }

        /// <summary>
        /// For a MERC_BASE_TPL scenario the name is localized from Details.TargetPlayer.Name and a
        /// fixed sprite is used; otherwise the name joins the alliance tag and player name and the
        /// sprite comes from the profile icon VisualId. Power goes raw into the power text here,
        /// while the grid variant formats it with ToQuantityString.
        /// </summary>
        private MailScoutingTargetEntryParameters GetTargetPlayerData(PlayerModule module, Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition position)
		{
			bool isMercenaryBase = ShortData.ScenarioType == ScenarioType.MERC_BASE_TPL;
			LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
			MailSystem mailSystem = Systems.Get<MailSystem>();
			return new MailScoutingTargetEntryParameters
			{
				PlayerName = ((!isMercenaryBase) ? mailSystem.GetAllianceNameAndTag(module.AllianceTag, module.Name) : localizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(Details.TargetPlayer.Name))),
				PlayerIconSpriteId = (isMercenaryBase ? "worldmap_mercbase" : Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(module.VisualId)),
				IsMercenaryBase = isMercenaryBase,
				TargetPosition = Systems.Get<TextLinkSystem>().CreateTextLink(position),
				TargetName = mailSystem.Config.ScoutingTargetTypeLocKey.Text(mailSystem.GetLocalizedScoutingTargetType(Header)),
                PlayerPower = mailSystem.Config.GenericPowerLocKey.Text(module.Power)
			};
		}

		/// <summary>
		/// An empty or null hero name falls back to the default hero name; experience is shown only
		/// when Stage is 2 or more, for example hidden at Stage 1.
		/// </summary>
		private static object GetCommanderParameters(HeroModule module)
		{
			return new MailReportHeroWidgetParameters
			{
				HeroName = (string.IsNullOrEmpty(module.Name) ? Systems.Get<HeroSystem>().GetDefaultHeroName() : module.Name),
				HeroLevel = module.Level,
				HeroIconSpriteId = Systems.Get<HeroSystem>().GetHeroPortrait(module.VisualId),
				ShowExperience = (module.Stage > 1),
				Experience = module.Experience
			};
		}

        private void GetReinforcingPlayersData(ReinforcingPlayerModule module, ref ScoutingListReportData reportData)
        {
            List<object> entries = new List<object>();
            for (int i = 0; i < module.Players.Count; i++)
            {
                entries.Add(GetTargetPlayerParametersForGrid(module.Players[i]));
            }
            reportData.ListParameters.Add(new MailScoutingGridWidgetParameters
            {
                Entries = entries
            });
        }

        /// <summary>
        /// Player entries show no amount text and no second line, and they keep the background
        /// icon.
        /// </summary>
        private object GetTargetPlayerParametersForGrid(PlayerModule module)
        {
            string opponentName = Systems.Get<MailSystem>().GetAllianceNameAndTag(module.AllianceTag, module.Name);
            string opponentPower = Systems.Get<MailSystem>().Config.GenericPowerLocKey.Text(module.Power.ToQuantityString());
            string spriteId = Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(module.VisualId);
            return new MailScoutingGridEntryParameters(spriteId, opponentName, opponentPower, null, null, true);
        }

        /// <summary>
        /// Resolves each building id to its characteristic and level, sorts by level descending,
        /// counts the buildings per characteristic and level, and adds one entry per pair. Example:
        /// ids resolving to (7, lvl 3), (9, lvl 5), (7, lvl 3) sort to (9,5),(7,3),(7,3) and yield
        /// characteristic 9 "level 5" without count and characteristic 7 "level 3" with count 2.
        /// </summary>
        private void CreateBuildingList(BuildingModule module, ref List<object> data)
		{
			MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            List<TempBuildingSort> buildings = new List<TempBuildingSort>();
            for (int i = 0; i < module.BuildingList.Count; i++)
            {
                int id = module.BuildingList[i];
                IBuildingWod buildingWod = buildingSystem.GetBuildingWod(id);
                buildings.Add(new TempBuildingSort
                {
                    Id = buildingWod.CharacteristicId,
                    Level = buildingWod.Level
                });
            }
            // The sort fixes the order in which characteristics and levels are first inserted into
            // the nested dictionaries, and the output loop follows their enumeration order.
            buildings.Sort((TempBuildingSort building1, TempBuildingSort building2) => building2.Level.CompareTo(building1.Level));
            Dictionary<int, Dictionary<int, int>> countsByLevelById = new Dictionary<int, Dictionary<int, int>>();
            for (int j = 0; j < buildings.Count; j++)
            {
                TempBuildingSort tempBuildingSort = buildings[j];
                if (!countsByLevelById.ContainsKey(tempBuildingSort.Id))
                {
                    countsByLevelById.Add(tempBuildingSort.Id, new Dictionary<int, int>());
                }
                if (!countsByLevelById[tempBuildingSort.Id].ContainsKey(tempBuildingSort.Level))
                {
                    countsByLevelById[tempBuildingSort.Id].Add(tempBuildingSort.Level, 0);
                }
                countsByLevelById[tempBuildingSort.Id][tempBuildingSort.Level]++;
            }
            foreach (int characteristicId in countsByLevelById.Keys)
            {
                foreach (int buildingLevel in countsByLevelById[characteristicId].Keys)
                {
                    // The level is passed as the quantity with isLevel set, so it is shown as a
                    // level text; the count goes in levelQuantity and is only shown when above 1.
                    data.Add(GetGridListEntry(buildingSystem.GetIconByCharacteristicId(characteristicId), buildingSystem.GetLocalizedNameByCharacteristicId(characteristicId), buildingLevel, isLevel: true, levelQuantity: countsByLevelById[characteristicId][buildingLevel]));
                }
            }
            buildings.Clear();
            countsByLevelById.Clear();
        }

		/// <summary>
		/// A module starts hidden and is shown only when the configuration lists it and its Details
		/// section exists with enough stage: above 0 for most modules, at least 2 for both
		/// commander boost lists, at least 3 for Unobtanium. Example: Resources at Stage 2 shows
		/// Resources but hides Unobtanium. Details itself is read without a null check for any
		/// configured type.
		/// </summary>
		public bool IsModuleShowed(ScoutingListModuleType moduleType)
		{
			bool isHidden = true;
			if (ModulesConfiguration.Modules.Contains(moduleType))
			{
				switch (moduleType)
				{
                case ScoutingListModuleType.Resources:
                    isHidden = Details.Resources == null || Details.Resources.Stage == 0;
                    break;
                case ScoutingListModuleType.PossibleLoot:
                    isHidden = Details.InventoryLoot == null || Details.InventoryLoot.Stage == 0;
                    break;
                case ScoutingListModuleType.DefendingTroops:
					isHidden = (Details.DefendingTroops == null || Details.DefendingTroops.Stage == 0);
					break;
				case ScoutingListModuleType.ReinforcingTroops:
					isHidden = (Details.ReinforcingTroops == null || Details.ReinforcingTroops.Stage == 0);
					break;
				case ScoutingListModuleType.Buildings:
					isHidden = (Details.Buildings == null || Details.Buildings.Stage == 0);
					break;
				case ScoutingListModuleType.Traps:
					isHidden = (Details.WallTraps == null || Details.WallTraps.Stage == 0);
					break;
				case ScoutingListModuleType.TargetPlayer:
					isHidden = (Details.TargetPlayer == null || Details.TargetPlayer.Stage == 0);
					break;
				case ScoutingListModuleType.CommanderInfo:
					isHidden = (Details.Commander == null || Details.Commander.Stage == 0);
					break;
				case ScoutingListModuleType.CommanderBoosts:
					isHidden = (Details.Commander == null || Details.Commander.Stage < 2);
					break;
				case ScoutingListModuleType.CommanderEquipmentBoosts:
					isHidden = (Details.Commander == null || Details.Commander.Stage < 2);
					break;
				case ScoutingListModuleType.ReinforcingPlayers:
					isHidden = (Details.ReinforcingPlayers == null || Details.ReinforcingPlayers.Stage == 0);
					break;
				case ScoutingListModuleType.Unobtanium:
					isHidden = (Details.Resources == null || Details.Resources.Stage <= 2);
					break;
				}
			}
			return !isHidden;
		}

		/// <summary>
		/// Sets the right header to the module's total unit amount, then builds lists either from
		/// exact units grouped by tier or, when no unit list exists, from the known unit classes
		/// alone.
		/// </summary>
		private void GetTroopsGridData(UnitModule module, CombatAssetSystem combatSystem, string basicIcon, ref ScoutingListReportData reportData, Widget entryWidget)
		{
			reportData.HeaderRightText = module.UnitAmount.ToQuantityString();
			if (module.UnitList != null && module.UnitList.Count > 0)
			{
				Dictionary<int, long> groupedTroops = new Dictionary<int, long>();
				for (int i = 0; i < module.UnitList.Count; i++)
				{
					// Each WodId may appear only once in UnitList, since Dictionary.Add throws on
					// a duplicate key.
					groupedTroops.Add(module.UnitList[i].WodId, module.UnitList[i].Amount);
				}
				// Tiers run from 4 down to 1, so the highest tier is listed first; units whose ids
				// belong to no tier from 1 to 4 are never listed.
				for (int combatTier = 4; combatTier >= 1; combatTier--)
				{
					MailDetailsListParameters mailDetailsListParameters = new MailDetailsListParameters();
					mailDetailsListParameters.ListParameters = new List<object>();
					mailDetailsListParameters.EntryPrefab = entryWidget;
					long tierTotal = 0L;
					// Example: units A (tier 4, 100) and B (tier 1, 50) give two lists: a tier 4
					// list totaling 100 and a tier 1 list totaling 50, while tiers 3 and 2 are
					// skipped because they have no entries.
					List<int> combatAssetByTier = combatSystem.GetCombatAssetByTier(combatTier);
					MailScoutingGridWidgetParameters mailScoutingGridWidgetParameters = new MailScoutingGridWidgetParameters();
					mailScoutingGridWidgetParameters.Entries = new List<object>();
					for (int j = 0; j < combatAssetByTier.Count; j++)
					{
						int combatAssetId = combatAssetByTier[j];
						if (groupedTroops.ContainsKey(combatAssetId))
						{
							mailScoutingGridWidgetParameters.Entries.Add(GetGridListEntry(combatSystem.GetIcon(combatAssetId), combatSystem.GetLocalizedName(combatAssetId), groupedTroops[combatAssetId]));
							tierTotal += groupedTroops[combatAssetId];
						}
					}
					// The tier header can contain a color tag, so it is flagged as rich text
					// before the text is set.
					mailDetailsListParameters.IsLeftHeaderRichText = true;
					if (tierTotal > 0)
					{
						// The white-colored total is appended only when the tier's amounts sum
						// above zero; a tier whose entries all have zero amount keeps the plain
						// tier name.
						mailDetailsListParameters.HeaderLeftText = $"{Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.CombatAssetTierName.Format(combatTier))}  <color=#FFFFFF>{Systems.Get<MailSystem>().Config.UnitsTotalAmountLocKey.Text(tierTotal.ToQuantityString())}</color>";
					}
					else
					{
						mailDetailsListParameters.HeaderLeftText = Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.CombatAssetTierName.Format(combatTier));
					}
					mailDetailsListParameters.IsRightHeaderShown = false;
					// Tiers with no matching units are not added, so empty tier lists never reach
					// the report.
					if (mailScoutingGridWidgetParameters.Entries.Count > 0)
					{
						mailDetailsListParameters.ListParameters.Add(mailScoutingGridWidgetParameters);
						reportData.ListParameters.Add(mailDetailsListParameters);
					}
				}
			}
			else if (module.UnitType != null && module.UnitType.Count > 0)
			{
				MailDetailsListParameters classListParameters = new MailDetailsListParameters();
				classListParameters.IsRightHeaderShown = (classListParameters.IsLeftHeaderShown = false);
				classListParameters.ListParameters = new List<object>();
				classListParameters.EntryPrefab = entryWidget;
				MailScoutingGridWidgetParameters classGridParameters = new MailScoutingGridWidgetParameters();
				classGridParameters.Entries = new List<object>();
				for (int k = 0; k < module.UnitType.Count; k++)
				{
					int type = module.UnitType[k];
					// A quantity of -1.0 is GetGridListEntry's marker for "no quantity", which
					// leaves the quantity text empty.
					classGridParameters.Entries.Add(GetGridListEntry(basicIcon, combatSystem.GetClassNameById(type), -1.0));
				}
				if (classGridParameters.Entries.Count > 0)
				{
					classListParameters.ListParameters.Add(classGridParameters);
					reportData.ListParameters.Add(classListParameters);
				}
			}
		}

		/// <summary>
		/// Lists the localized name of each boost that MailSystem marks as visible and whose stat
		/// modifier resolves; the "none" text is added only when the input list is empty, so when
		/// every boost is filtered out the result stays empty.
		/// </summary>
		private static List<object> GetCommanderBoostsParameters(List<int> boostList)
		{
			MillenniumStatsSystem millenniumStatsSystem = Systems.Get<MillenniumStatsSystem>();
			MillenniumLocalizationSystem localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
			Affixes affixes = Systems.Get<IAffixesHolder>().Affixes;
			MailSystem mailSystem = Systems.Get<MailSystem>();
			List<object> list = new List<object>();
			for (int i = 0; i < boostList.Count; i++)
			{
				if (mailSystem.IsHeroSkilVisibleInList(boostList[i]))
				{
					StatModifierWod statModifier = millenniumStatsSystem.GetStatModifier(boostList[i]);
					if (statModifier != null)
					{
						list.Add(new StringParameters(localizationSystem.Text(affixes.HeroSkillName.Format(statModifier.Name))));
					}
				}
			}
			if (boostList.Count == 0)
			{
				list.Add(new StringParameters(Systems.Get<LocalizationSystem>().Text("generic_none_name")));
			}
			return list;
		}

		/// <summary>
		/// Every stat gets one entry, using the literal "Unknown" when no formatter resolves; an
		/// empty input yields an empty list with no placeholder.
		/// </summary>
		private static List<object> GetComnmanderEquipmentBoostsParameters(List<int> stats)
		{
			List<object> list = new List<object>();
			MillenniumStatsSystem millenniumStatsSystem = Systems.Get<MillenniumStatsSystem>();
			MillenniumLocalizationSystem localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
			Affixes affixes = Systems.Get<IAffixesHolder>().Affixes;
			for (int i = 0; i < stats.Count; i++)
			{
				StatFormatter statFormatter = millenniumStatsSystem.StatFormattingHelper.GetStatFormatter(stats[i]);
				string text = "Unknown";
				if (statFormatter != null)
				{
					text = localizationSystem.Text(affixes.Name.Format(statFormatter.NameKey));
				}
				list.Add(new StringParameters(text));
			}
			return list;
		}

        /// <summary>
        /// Builds one grid entry: a quantity of -1.0 gives empty quantity text, isLevel replaces
        /// the quantity text with the level format, and amount text appears only when levelQuantity
        /// is above 1. Example: quantity 1500 with defaults gives its quantity string and no
        /// amount; level 5 with levelQuantity 2 gives the level text for 5 and the amount text for
        /// 2.
        /// </summary>
        private static object GetGridListEntry(string icon, string line0Txt, double quantity, bool isLevel = false, int levelQuantity = 1, bool showBackgroundIcon = true, string line2Text = null)
        {
            string quantityText = (quantity != -1.0) ? quantity.ToQuantityString() : string.Empty;
            quantityText = (isLevel ? Systems.Get<MailSystem>().Config.GenericLevelFormatLocKey.Text(quantity) : quantityText);
            string amountText = (levelQuantity > 1) ? Systems.Get<MailSystem>().Config.GenericAmountLocKey.Text(levelQuantity) : null;
            return new MailScoutingGridEntryParameters(icon, line0Txt, quantityText, amountText, line2Text, showBackgroundIcon);
        }
    }
}
