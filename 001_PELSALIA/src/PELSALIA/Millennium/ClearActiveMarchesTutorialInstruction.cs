/*
 * Removes every active march through the MarchSystem and ends at once; nothing is restored on
 * revert.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ClearMarches")]
    public class ClearActiveMarchesTutorialInstruction : TutorialInstruction
    {
        public override void Begin()
        {
            Systems.Get<MarchSystem>().RemoveAllMarches();
            End();
        }
    }
}
