/*
 * When this object's collider is clicked, shows, hides and toggles the GameObjects set in the
 * inspector, and steps through a sequence so that the next object in it is shown after the current
 * one is hidden.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [RequireComponent(typeof(Collider))]
    public class SetActiveOnTrigger : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> activate;
        [SerializeField]
        private List<GameObject> deactivate;
        [SerializeField]
        private List<GameObject> toggle;
        [SerializeField]
        private List<GameObject> sequence;
        [SerializeField]
        private int sequenceCurrentIndex; 

        /// <summary>
        /// Unity calls this on a mouse press over the required Collider. The lists run in the order
        /// activate, deactivate, toggle, sequence, so an object listed more than once ends in the
        /// state set by the last list.
        /// </summary>
        private void OnMouseDown()
        {
            activate.ForEach(delegate (GameObject activateObject)
            {
                activateObject.SetActive(true);
            });
            deactivate.ForEach(delegate (GameObject deactivateObject)
            {
                deactivateObject.SetActive(false);
            });
            toggle.ForEach(delegate (GameObject toggleObject)
            {
                toggleObject.SetActive(!toggleObject.activeSelf);
            });
            if (this.sequence.Count > 0)
            {
                this.sequence[this.sequenceCurrentIndex].SetActive(false);
                // Wraps around: with 3 items and index 2, item 2 is hidden, the index becomes 0
                // and item 0 is shown. The serialized start index must lie between 0 and Count -
                // 1.
                this.sequenceCurrentIndex = (this.sequenceCurrentIndex + 1) % this.sequence.Count;
                this.sequence[this.sequenceCurrentIndex].SetActive(true);
            }

        }
    }
}
