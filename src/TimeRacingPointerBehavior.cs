/*
 * Aims this object at the first active target in order, stepping past one inactive target per
 * frame, and hides itself after the last.
 */
using UnityEngine;

public class TimeRacingPointerBehavior : MonoBehaviour {
	
	public GameObject[] targets;
	private int currentTargetIndex = 0;
	
	void Update () {
		if(!targets[currentTargetIndex].activeSelf)
			currentTargetIndex++;
		if(currentTargetIndex < targets.Length)
			transform.LookAt(targets[currentTargetIndex].transform.position);
		else
			gameObject.SetActive(false);
	}
}
