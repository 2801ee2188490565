/*
 * On a mouse click on this object's collider, it turns on the objects in one list, turns off those
 * in another and flips those in a third. It also moves a single active object forward through a
 * looping sequence.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// OnMouseDown only fires for objects with a collider, so a collider is required.
/// </summary>
[RequireComponent(typeof(Collider))]
public class SetActiveOnTrigger : MonoBehaviour {
	[SerializeField]
	List<GameObject> activate;
	[SerializeField]
	List<GameObject> deactivate;
	[SerializeField]
	List<GameObject> toggle;
	[SerializeField]
	List<GameObject> sequence;
	[SerializeField]
	int sequenceCurrentIndex;

	void OnMouseDown() {
		activate.ForEach(activateObject => {
			activateObject.SetActive(true);
		});

		deactivate.ForEach(deactivateObject => {
			deactivateObject.SetActive(false);
		});

		toggle.ForEach(toggleObject => {
			toggleObject.SetActive(!toggleObject.activeSelf);
		});

		// Example: with 3 objects and the index at 2, object 2 turns off, the index wraps to 0 and
		// object 0 turns on. The stored index has to be in range before the first click.
		if(sequence.Count > 0) {
			sequence[sequenceCurrentIndex].SetActive(false);
			sequenceCurrentIndex = (sequenceCurrentIndex+1) % sequence.Count;
			sequence[sequenceCurrentIndex].SetActive(true);
		}
	}
}
