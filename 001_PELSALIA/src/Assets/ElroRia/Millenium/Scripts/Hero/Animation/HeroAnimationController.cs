/*
 * Alternates the idle variant by writing 2 to the Animator's IdleTrigger integer after idle 1
 * finishes, and 1 after idle 2.
 */
using UnityEngine;

namespace Assets.ElroRia.Millenium.Scripts.Hero.Animation
{
    public class HeroAnimationController : MonoBehaviour
    {
        private Animator _animator;

        private void Start()
        {
            _animator = GetComponent<Animator>();
        }

        private void IdleFinished(int animationNumber)
        {
            // Any number other than 1 or 2 leaves IdleTrigger unchanged.
            switch (animationNumber)
            {
                case 1:
                    _animator.SetInteger("IdleTrigger", 2);
                    break;
                case 2:
                    _animator.SetInteger("IdleTrigger", 1);
                    break;
            }
        }
    }
}
