/*
 * Supplies the extra issue fields and metadata that the base HelpshiftSystem attaches to support
 * reports. Both builders look up the tracking and account systems on each call. Each fills a new
 * dictionary with the HydraUrl value set in the editor, the player id, the network id and a fixed
 * game id. The metadata also adds a tags entry.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Helpshift;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MillenniumHelpshiftSystem : HelpshiftSystem
    {
        [SerializeField]
        private string HydraUrl = string.Empty;

        protected override Dictionary<string, string[]> GetCustomIssueFields()
        {
            MillenniumCoreTrackingSystem trackingSystem = Systems.Get<MillenniumCoreTrackingSystem>();

            AccountSystem accountSystem = Systems.Get<AccountSystem>(); 
            
            // Each issue field maps a label to two strings: a short code string followed by the
            // value.
            Dictionary<string, string[]> issueFields = new Dictionary<string, string[]>
            {
                {  "Hydra Link", new[] { "sl", HydraUrl } },
                {  "Player ID", new[] { "n", accountSystem.PlayerId.ToString() } },
                {  "Game ID", new[] { "n", "31" } },
                {  "Network ID", new[] { "n", trackingSystem.NetworkId.ToString() } },
            };

            return issueFields;
        }

        protected override Dictionary<string, object> GetMetaData()
        {
            MillenniumCoreTrackingSystem trackingSystem = Systems.Get<MillenniumCoreTrackingSystem>();

            AccountSystem accountSystem = Systems.Get<AccountSystem>();

            // Here each value is a single object, and the tags are given as a string array.
            Dictionary<string, object> metaData = new Dictionary<string, object>
            {
                { "Hydra", HydraUrl },
                { "GameID", "31" },
                { "NetworkID", trackingSystem.NetworkId.ToString() },
                { "PlayerID", accountSystem.PlayerId.ToString() },
                { "hs-tags", new []{"millennium", "report"} },
            };
            return metaData;
        }
    }
}
