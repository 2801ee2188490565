/*
 * Broadcasts TutorialIntroCompletedEvent, with no payload, each time EndTutorialIntroduction is
 * called.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class TutorialIntroductionEnd : MonoBehaviour
    {
        public void EndTutorialIntroduction()
        {
            EventsManager.SendEvent<TutorialIntroCompletedEvent>(null);
        }
    }
}
