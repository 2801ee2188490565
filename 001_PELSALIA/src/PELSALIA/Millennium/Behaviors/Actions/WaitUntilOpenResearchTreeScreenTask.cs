/*
 * Task that waits for a research tree screen to open and accepts it when that tree contains the
 * research named by the input wod id. The check looks the id up among the keys of the tree
 * structure's SkillLeaves.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Research.UI.Screens;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed only when the screen opening a research tree where the research is contained")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOpenResearchTreeScreenTask : WaitUntilEventTask
    {
        public SharedInt InputResearchCharacteristicWodId;

        protected override Type GetGameEventToListen() => typeof(OpenScreen);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            if (gameEvent is OpenScreen openScreenEvent)
            {
                var screenParams = openScreenEvent.Parameters;
                // Only OpenScreen events that carry ResearchTreeScreenParameters are examined, and
                // every other screen falls through to rejection.
                if (screenParams is ResearchTreeScreenParameters researchTreeScreenParameters)
                {
                    var structure = researchTreeScreenParameters.TreeStructure;
                    // Membership is a key lookup, so the research id must be a key of SkillLeaves.
                    // A tree that lacks it is rejected.
                    if (structure.SkillLeaves.ContainsKey(InputResearchCharacteristicWodId.Value))
                    {
                        return ReactToEventType.AcceptEvent;
                    }
                }
            }

            return ReactToEventType.RejectEvent;
        }
    }
}
