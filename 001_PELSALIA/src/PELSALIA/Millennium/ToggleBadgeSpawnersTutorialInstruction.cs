/*
 * Enables or disables every active BadgeSpawner found in the scene when the instruction begins,
 * and registers a revert callback that applies the opposite setting to that same list.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ToggleBadgeSpawners")]
    public class ToggleBadgeSpawnersTutorialInstruction : TutorialInstruction
    {
        [FormerlySerializedAs("ToggleOn")] [SerializeField] private bool _toggleOn;

        private List<BadgeSpawner> _badgeSpawners = new List<BadgeSpawner>();

        public override void Begin()
        {
            // FindObjectsOfType skips inactive objects, so spawners created or activated later are
            // not affected.
            _badgeSpawners = Object.FindObjectsOfType<BadgeSpawner>().ToList();
            Toggle(_toggleOn);
            // The revert sets !_toggleOn on each spawner rather than restoring its earlier state.
            AddRevertCallback(() => Toggle(!_toggleOn));
            End();
        }

        private void Toggle(bool shouldEnableBadge)
        {
            for (var index = 0; index < _badgeSpawners.Count; index++)
            {
                _badgeSpawners[index].enabled = shouldEnableBadge;
            }
        }
    }
}
