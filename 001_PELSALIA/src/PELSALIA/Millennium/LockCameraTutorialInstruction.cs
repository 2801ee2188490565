/*
 * Sends a camera lock event carrying the configured flag and ends immediately.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/LockCamera")]
    public class LockCameraTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        private bool _lock;

        public override void Begin()
        {
            EventsManager.SendEvent(new LockCameraEvent().Set(_lock));

            // The revert callback sends false whatever _lock was.
            AddRevertCallback(() =>
            {
                EventsManager.SendEvent(new LockCameraEvent().Set(false));
            });

            End();
        }
    }
}
