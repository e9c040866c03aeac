/*
 * Turns this object to face the current target, moving one index ahead on any frame its target is
 * inactive, and hides itself once the index passes the list.
 */
using UnityEngine;

public class PointerBehavior : MonoBehaviour {

	public GameObject[] targets;
	private int currentTargetIndex;

	// Update is called once per frame
	void Update () {
		if (!targets[currentTargetIndex].activeSelf) {
			currentTargetIndex++;
		}

		if (currentTargetIndex < targets.Length) {
			transform.LookAt(targets[currentTargetIndex].transform.position);
		} else {
			gameObject.SetActive(false);
		}
	}
}
