/*
 * Decides whether alliance help can be requested for a task: the task must allow it, must not have
 * requested help already, and the player must be in an alliance.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Tasks.Data
{

    public static class AllianceHelpEligibleTaskExtensions
    {
        public static bool CanHelpBeRequested(this IAllianceHelpEligibleTask task)
        {
            bool isPlayerInAlliance = Systems.Get<AllianceSystem>().IsPlayerInAlliance();
            return task.IsRequestHelpAllowed && !task.HasRequestedHelp && isPlayerInAlliance;
        }
    }
}
