/*
 * Tabbed screen that guards the alliance-creation tab. When that tab is requested and the alliance
 * helper reports that creation is not allowed, a generic dialog built from the serialized dialog
 * data opens instead and the tab stays closed. Every other request goes to the base OpenTab.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Widgets.CreateAlliance;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class CreateAllianceScreen : ScreenWithTabs<ScreenWithTabsParameters>
    {
        [UnityEngine.SerializeField]
        public GenericDialogData CreateAllianceDialogData;

        [UnityEngine.SerializeField]
        public AssetReference CreateAllianceTab;

        public override void OpenTab(Widget tabPrefab, object parameters = null, bool activateSubTabIfNeeded = false)
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            // This is evaluated on every tab request, not only on requests for the creation tab.
            var canCreateAlliance = allianceSystem.AllianceHelper.CanCreateAlliance();

            // The tab is recognised by comparing the prefab Id with the asset name of the
            // serialized CreateAllianceTab reference.
            if (tabPrefab.Id == CreateAllianceTab.AssetName && !canCreateAlliance)
            {
                var parameters2 = new GenericDialogParameters(CreateAllianceDialogData);

                EventsManager.SendEvent(new OpenGenericDialog(parameters2));
            }
            else
            {
                base.OpenTab(tabPrefab, parameters, activateSubTabIfNeeded);
            }
        }
    }
}
