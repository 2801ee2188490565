/*
 * Shows and hides a resource animation object and toggles its GameObject only when visibility
 * actually changes. Starting makes the object visible and plays "Scale" once, and hiding first
 * returns the animator to "Idle" before deactivating it.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.View
{
    public class MercenaryBaseResourceAnimationView : MoonshotsMonoBehaviour
    {
        private bool _isVisible;
        
        public Renderer MainRender;
        public Animator Animator;

        /// <summary>
        /// The setter is write-only, and _isVisible starts false until PlayStartAnimation sets it.
        /// </summary>
        private bool Visible
        {
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    gameObject.SetActive(_isVisible);
                }
            }
        }

        public void PlayStartAnimation()
        {
            // While already visible, repeated calls do not restart the scale animation.
            if (_isVisible)  return;

            Visible = true;
            
            Animator.Play("Scale");
        }

        public void StopAnimation()
        {
            Animator.Play("Idle"); 
        }

        public void Hide()
        {
            StopAnimation();
            Visible = false;
        }
    }
}
