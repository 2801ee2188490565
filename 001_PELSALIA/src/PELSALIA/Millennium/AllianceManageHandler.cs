/*
 * Filters and dispatches the entries of the alliance screen and the alliance manage screen
 * according to the player's current alliance rank. Both entry lists are read through
 * AllianceSystem.AllianceHelper on every access, so that helper must already be registered. The
 * two category methods return the enum values of the entries the rank may see. The two
 * PerformAction methods look up the screen name for a category and send an OpenScreen or
 * OpenDialog event with parameters that fit it. Confirmation dialogs call back into private
 * methods here, which send the leave or disband event for the current alliance id.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets;
using AlliancePublicProfileScreen = ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceLanguage;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AllianceManageHandler : AllianceHandler
	{
		/// <summary>
		/// Both entry lists are properties rather than stored fields, so each access reads the
		/// helper's current list.
		/// </summary>
		private List<AllianceManageCategoryRightLink> ManageAllianceScreenEntries =>
			AllianceSystem.AllianceHelper.ManageAllianceScreenEntries;

		private List<AllianceManageCategoryRightLink> AllianceScreenEntries =>
			AllianceSystem.AllianceHelper.AllianceScreenEntries;

		public ManageAllianceScreenCategoryType GetManageAllianceScreenCategory(int index)
		{
			// The index is a position in the Enum.GetValues array, which is sorted by underlying
			// value. It therefore equals the enum value only when the values run 0, 1, 2 without
			// gaps, and an index past the end throws.
			return (ManageAllianceScreenCategoryType)Enum.GetValues(typeof(ManageAllianceScreenCategoryType)).GetValue(index);
		}

		public AllianceScreenCategoryType GetAllianceScreenCategoryType(int index)
		{
			return (AllianceScreenCategoryType)Enum.GetValues(typeof(AllianceScreenCategoryType)).GetValue(index);
		}

		public List<int> GetManageAllianceScreenCategories()
		{
			List<int> availableManageScreenCategories = new List<int>();
			// Entries without an asset reference are skipped, and entries with no required rights
			// are always shown. Otherwise one right available at the current rank is enough.
			// Example: an entry needing Kick or Promote appears for a rank that holds only
			// Promote.
			for (int i = 0; i < ManageAllianceScreenEntries.Count; i++)
			{
				if (ManageAllianceScreenEntries[i].AssetReference != null)
				{
					if (ManageAllianceScreenEntries[i].RightWodIds.Count > 0)
					{
						WodIdAsset wodIdAssetRight = ManageAllianceScreenEntries[i].RightWodIds.Find(asset =>
							AllianceSystem.AllianceRightsRankHandler.IsRightAvailableAtRank(
								asset.Id,
								AllianceSystem.CurrentAllianceRankWodId));

						if (wodIdAssetRight != null)
						{
							// Adds the category's enum value, not its list position; two entries
							// with the same category would both be added.
							availableManageScreenCategories.Add((int)ManageAllianceScreenEntries[i].ManageAlliance);
						}
					}
					else
					{
						availableManageScreenCategories.Add((int)ManageAllianceScreenEntries[i].ManageAlliance);
					}
				}
			}
			return availableManageScreenCategories;
		}

		public void PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType categoryType)
		{
			AllianceHelper allianceHelper = AllianceSystem.AllianceHelper;
			string screenToOpen = allianceHelper.GetAllianceManageScreenCategoryNameByType(categoryType);

			// Nothing is sent when the configured asset name is empty.
			if (screenToOpen != string.Empty)
			{
				switch (categoryType)
				{
					case ManageAllianceScreenCategoryType.DisbandAlliance:
						// Opens a confirmation dialog; the disband request is sent only from its
						// DisbandAlliance callback.
						DialogParameters parameters =
							new DialogParameters(DisbandAlliance, null, null);
						EventsManager.SendEvent(
							new OpenDialog().Set(screenToOpen, parameters));
						break;
					case ManageAllianceScreenCategoryType.ChooseLanguage:
						// Preselects the alliance's current language and passes
						// ChangeAllianceLanguage as the selection callback.
						ChooseAllianceLanguageScreenParameters chooseAllianceLanguageScreenParameters =
							new ChooseAllianceLanguageScreenParameters()
							{
								PreselectedLanguageId = AllianceSystem.PlayerAlliance.AllianceLanguageWodId,
								OnSelectedLanguage = ChangeAllianceLanguage
							};
						EventsManager.SendEvent(
							new OpenScreen().Set(screenToOpen, chooseAllianceLanguageScreenParameters));
						break;
					case ManageAllianceScreenCategoryType.ChooseSymbol:
						// Passes the current symbol and alliance name along with
						// ChangeAllianceSymbol as the change callback.
						ChooseAllianceSymbolScreenParameters chooseAllianceSymbolScreenParameters =
							new ChooseAllianceSymbolScreenParameters()
							{
								SelectedSymbolId = AllianceSystem.PlayerAlliance.AllianceSymbolWodId,
								OnSymbolChanged = ChangeAllianceSymbol,
								AllianceName = AllianceSystem.PlayerAlliance.AllianceName
							};
						EventsManager.SendEvent(new OpenScreen().Set(screenToOpen, chooseAllianceSymbolScreenParameters));
						break;
					case ManageAllianceScreenCategoryType.ViewPublicProfile:
						EventsManager.SendEvent(new OpenScreen().Set(screenToOpen,
							new AlliancePublicProfileScreen.AlliancePublicProfileScreenParameters(AllianceSystem.AllianceId)));
						break;
					case ManageAllianceScreenCategoryType.ManageBlockedList:
						// Opens the blocked list screen, then queries blocked players and blocked
						// alliances for the current alliance id.
						EventsManager.SendEvent(new OpenScreen().Set(screenToOpen));
					
						EventsManager.SendEvent(
							new GetBlockedPlayersQueryEvent().Set(Systems.Get<AllianceSystem>().AllianceId));
						EventsManager.SendEvent(
							new GetBlockedAllianceQueryEvent().Set(Systems.Get<AllianceSystem>().AllianceId));
						break;
					case ManageAllianceScreenCategoryType.TransferLeadership:
						// Leadership transfer opens its configured screen with members-screen
						// parameters for the current alliance.
						EventsManager.SendEvent(new OpenScreen().Set(screenToOpen, new AllianceMembersScreenParameters().Set(AllianceSystem.AllianceId)));
						break;
					default:
						EventsManager.SendEvent(new OpenScreen().Set(screenToOpen));
						break;
				}
			}
		}

		/// <summary>
		/// Same rank filter as GetManageAllianceScreenCategories, applied to AllianceScreenEntries
		/// and returning AllianceScreenType values.
		/// </summary>
		public List<int> GetAllianceScreenCategories()
		{
			List<int> availableScreenCategories = new List<int>();
			for (int i = 0; i < AllianceScreenEntries.Count; i++)
			{
				if (AllianceScreenEntries[i].AssetReference != null)
				{
					if (AllianceScreenEntries[i].RightWodIds.Count > 0)
					{
						WodIdAsset wodIdAssetRight = AllianceScreenEntries[i].RightWodIds.Find(asset =>
							AllianceSystem.AllianceRightsRankHandler.IsRightAvailableAtRank(
								asset.Id,
								AllianceSystem.CurrentAllianceRankWodId));

						if (wodIdAssetRight != null)
						{
							availableScreenCategories.Add((int)AllianceScreenEntries[i].AllianceScreenType);
						}
					}
					else
					{
						availableScreenCategories.Add((int)AllianceScreenEntries[i].AllianceScreenType);
					}
				}
			}
			return availableScreenCategories;
		}

		public void PerformActionByAllianceScreenCategoryType(AllianceScreenCategoryType categoryType)
		{
			AllianceHelper allianceHelper = AllianceSystem.AllianceHelper;
			string screenToOpen = allianceHelper.GetAllianceScreenCategoryNameByType(categoryType);

			if (screenToOpen != string.Empty)
			{
				switch (categoryType)
				{
					case AllianceScreenCategoryType.LeaveAlliance:
						// The leave request is sent only when the dialog invokes LeaveAlliance.
						DialogParameters parameters =
							new DialogParameters(LeaveAlliance, null, null);
						EventsManager.SendEvent(
							new OpenDialog().Set(screenToOpen, parameters));
						break;
					case AllianceScreenCategoryType.AllianceStore:
						EventsManager.SendEvent(new OpenScreen().Set(screenToOpen, new ConsumablesScreenParamters()));
						break;
					case AllianceScreenCategoryType.Members:
						EventsManager.SendEvent(new OpenScreen().Set(screenToOpen, new AllianceMembersScreenParameters().Set(AllianceSystem.AllianceId)));
						break;
					case AllianceScreenCategoryType.AllianceStats:
						EventsManager.SendEvent(new OpenScreen().Set(screenToOpen, new AllianceStatsScreenParameters(AllianceSystem.AllianceId)));
						break;
					default:
						EventsManager.SendEvent(new OpenScreen().Set(screenToOpen));
						break;
				}
			}
		}

		void LeaveAlliance()
		{
			AllianceHelper allianceHelper = AllianceSystem.AllianceHelper;
			string screenToOpen =
				allianceHelper.GetAllianceScreenCategoryNameByType(AllianceScreenCategoryType.LeaveAlliance);

			// Re-checks the configured name, so an empty LeaveAlliance asset name also blocks the
			// leave event.
			if (screenToOpen != string.Empty)
			{
				EventsManager.SendEvent(new LeaveAllianceEvent().Set(AllianceSystem.AllianceId));
				// Closes every open screen after the leave request is sent.
				EventsManager.SendEvent<CloseAllScreens>(null);
			}
		}

		void ChangeAllianceSymbol(int symbolWodId)
		{
		}

		void ChangeAllianceLanguage(int languageWodId)
		{
		}

		void DisbandAlliance()
		{
			// Sends the disband request for the current alliance id; unlike LeaveAlliance, it
			// closes no screens.
			EventsManager.SendEvent(new DisbandAllianceEvent().Set(AllianceSystem.AllianceId));
		}

		public string GetAllianceManageCategoryIcon(ManageAllianceScreenCategoryType categoryType)
		{
			// Formats the category through the AllianceManageIcon affix to form the icon name.
			return Systems.Get<IAffixesHolder>().Affixes.AllianceManageIcon.Format(categoryType);
		}

		public string GetLocalizedManageAllianceScreenTitle(ManageAllianceScreenCategoryType category)
		{
			return Systems.Get<IAffixesHolder>().Affixes.AllianceBasicName.Format(category);
		}

		/// <summary>
		/// Uses the same AllianceBasicName affix as the manage screen title, so both category enums
		/// share one name format.
		/// </summary>
		public string GetLocalizedAllianScreenTitle(AllianceScreenCategoryType category)
		{
			return Systems.Get<IAffixesHolder>().Affixes.AllianceBasicName.Format(category);
		}
	}
}
