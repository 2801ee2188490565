/*
 * Top-level tutorial asset that clones each of its stage assets, runs them in order through
 * TutorialElement's sequencing, and sends TutorialEndedEvent when it finishes.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    //! <summary>
    //! Main Tutorial class representing a tutorial as sum of different tutorial stages
    //! </summary>
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/Tutorial")]
    public class Tutorial : TutorialElement
    {
        [SerializeField]
        private List<TutorialStage> _tutorialElement;

        public override void InstantiateElements()
        {
            for (int i = 0; i < _tutorialElement.Count; i++)
            {
                if (_tutorialElement[i] != null)
                {
                    // Instantiate makes a runtime copy, so the stage asset itself is never
                    // changed. The original becomes the copy's Definition, and null entries are
                    // skipped.
                    AddCastedTutorialElement(Instantiate(_tutorialElement[i]), _tutorialElement[i]);
                }
            }
        }

        public override void InitializeElement(System.Action onComplete)
        {
            // The clones must exist before base.InitializeElement looks for the first child.
            InstantiateElements();
            base.InitializeElement(onComplete);
        }

        public override void End()
        {
            EventsManager.SendEvent<TutorialEndedEvent>(null);
            base.End();
        }
    }
}
