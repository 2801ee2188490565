using PELSALIA.MoonshotsShared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Plays the intro of the first-time tutorial; its end announces the end of the introduction.
    /// </summary>
    public class TutorialIntroManager : MonoBehaviour
    {
        [SerializeField]
        private PlayableMoonshots _intro;

        [SerializeField]
        private TutorialIntroductionEnd _introductionEnd;

        public void StartIntro()
        {
            _intro.Play(_introductionEnd.EndTutorialIntroduction);
        }
    }
}
