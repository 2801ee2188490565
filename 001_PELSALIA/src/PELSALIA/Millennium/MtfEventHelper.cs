/*
 * Scene component that registers itself with ScheduledEventsSystem on Start and opens a delivery
 * report dialog for each delivery march report. It also converts a hand-in quantity into a
 * points-per-unit rate. Start must run before the system can reach this helper, and OnDestroy
 * removes every listener this component added.
 */
using ElroRia.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MtfEventHelper : MonoBehaviour
    {
        [SerializeField] private AssetReference _mtfDeliveryReportDialog;

        private ScheduledEventsSystem _scheduledEventsSystem;
        
        private void Start()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            _scheduledEventsSystem.SetHelper(this);
            this.Listeners().Add<DeliveryMarchReportEvent>(OnDeliveryMarchReportEvent);
        }
        
        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnDeliveryMarchReportEvent(DeliveryMarchReportEvent eventData)
        {
            long millenniumDelivered = eventData.DeliveryMarchReport.MillenniumDelivered;
            // The dialog gets both the delivered amount and the stat changes from the same report.
            MtfDeliveryReportDialogParameters dialogParameters = new MtfDeliveryReportDialogParameters
            {
                MillenniumDelivered = millenniumDelivered,
                StatList = eventData.DeliveryMarchReport.StatChanges
            };
            EventsManager.SendEvent(new OpenDialog().Set(_mtfDeliveryReportDialog.AssetName, dialogParameters, false));
        }
        
        public double GetHandInPointConversion(long quantity)
        {
            double pointConversion = 1;

            // Fetches the system directly instead of using the cached field, so this method does
            // not depend on Start having run.
            EventsMetadata eventMetadata = Systems.Get<ScheduledEventsSystem>().EventsMetadata;
            MtfHandInRewardsWod[] handInRewards = eventMetadata.MtfHandInRewards;
            // The loop stops at the first tier whose threshold is above quantity, so the tiers
            // must be sorted by ascending threshold. For thresholds 0, 100 and 500, a quantity of
            // 250 returns the 100 tier's rate. A quantity below the first threshold, or an empty
            // array, keeps the default rate of 1.
            for (int i = 0; i < handInRewards.Length && quantity >= handInRewards[i].HandInThreshold; i++)
            {
                pointConversion = handInRewards[i].PointsPerUnit;
            }

            return pointConversion;
        }
    }
}
