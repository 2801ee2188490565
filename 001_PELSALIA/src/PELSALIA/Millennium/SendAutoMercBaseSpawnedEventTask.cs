/*
 * Asks for an automatic mercenary base spawn while the player's base level is at or below a
 * configured game constant, then waits for the server's answer. OnStart checks the level and only
 * then subscribes and sends the request. The response handler stores the selected base id in a
 * shared output and marks the task done. When the level is above the threshold, or either value is
 * missing, the task succeeds without sending anything.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    // This task will only wait for the first object found
    // Don't use it again
    [TaskCategory("Events")]
    [TaskDescription("Sends this request to the server and Waits until ServerTriedAutoMercBaseEvent is received.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Networking.png")]
    public class SendAutoMercBaseSpawnedEventTask : Conditional
    {
        
        #region Attribute (not serialized)
        public WodIdAsset InputBaseLevelStatId;
        public WodIdAsset InputAutoMercBaseSpawnUntilPlayerLevelInclusive;
        
        private bool _hasReceivedEvent;
        #endregion

        #region Attribute (serialized)
        public SharedLong OutputServerSelectedMercenaryBaseId;
        #endregion

        public override void OnStart()
        {
            base.OnStart();
            // Subscribing before sending means any reply dispatched from then on reaches the
            // handler.
            if (IsPlayerBaseBelowAutoMercBaseThreshold())
            {
                AddListeners();
                EventsManager.SendEvent<TryAutoMercBaseSpawnEvent>(null);
            }
        }

        public override TaskStatus OnUpdate()
        {
            // Checked again on every update: if the level has risen above the threshold in the
            // meantime, the task succeeds without waiting for the reply.
            if (!IsPlayerBaseBelowAutoMercBaseThreshold())
            {
                return TaskStatus.Success;
            }
            
            return _hasReceivedEvent ? TaskStatus.Success : TaskStatus.Running;
        }

        public override void OnBehaviorComplete()
        {
            base.OnBehaviorComplete();
            // The subscription and the received flag are cleared only here, when the whole tree
            // completes.
            RemoveListeners();
            _hasReceivedEvent = false;
        }

        private void AddListeners()
        {
            EventsManager.AddListener<ServerTriedAutoMercBaseSpawnEvent>(OnServerTriedAutoMercBaseSpawnEvent);
        }

        private void RemoveListeners()
        {
            EventsManager.RemoveListener<ServerTriedAutoMercBaseSpawnEvent>(OnServerTriedAutoMercBaseSpawnEvent);
        }

        private void OnServerTriedAutoMercBaseSpawnEvent(ServerTriedAutoMercBaseSpawnEvent eventData)
        {
            OutputServerSelectedMercenaryBaseId.SetValue(eventData.MercenaryBaseId);
            _hasReceivedEvent = true;
        }

        private bool IsPlayerBaseBelowAutoMercBaseThreshold()
        {
            var statsSystem = Systems.Get<StatsSystem>();
            var millenniumStatsSystem = Systems.Get<MillenniumStatsSystem>();
            
            var baseLevelStat = statsSystem.GetStatById(InputBaseLevelStatId.Id);
            var baseUnlockLevelRequirement = millenniumStatsSystem.StatsMetadata.GetGameConstantValueStat(InputAutoMercBaseSpawnUntilPlayerLevelInclusive.Id);
            
            if (baseLevelStat != null && baseUnlockLevelRequirement != null)
            {
                // The bound is inclusive: with a constant of 5, levels up to 5 qualify and level 6
                // does not.
                return baseLevelStat.Value <= baseUnlockLevelRequirement.Value;
            }
            
            // A missing stat or constant counts as not below the threshold, so no request is sent
            // and the task succeeds.
            return false;
        }
    }
}
