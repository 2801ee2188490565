/*
 * Enumerates notification categories; values are implicit and follow declaration order, so
 * inserting a member shifts the numbers of all later ones.
 */
namespace ElroRia.Millenium.Notifications.MetaData
{
	public enum NotificationCategory
	{
		Alliance,
		AllianceBuilding,
		AllianceMission,
		BaseBuilding,
		BaseQuests,
		Consumables,
		Contacts,
		DailyMission,
		DailyQuests,
		Defense,
		Hero,
		Hospital,
		March,
		Mobilization,
		PlayerProfile,
		Prospecting,
		Research,
		Traps,
		Units,
		VIPMissions,
		Worldmap,
		Missions,
		Crafting,
		Events,
	}
}
