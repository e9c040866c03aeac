/*
 * Spinning checkpoint marker. When an object named "Base" enters its trigger, the marker hides
 * itself and reports to TrialRacingGameplayDirector, which then shows the next marker. A random
 * starting yaw keeps the markers out of step.
 */
using UnityEngine;

public class TrialRacingCheckpointBehavior : MonoBehaviour {
	
	public int thisCheckpointNum;

	public GameObject greenArrow;
	public GameObject greenArrowPointTo;

	private float rotationSpeed = 60f;

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.name == "Base") {
			gameObject.SetActive(false);
			TrialRacingGameplayDirector.Instance.DoneCheckpoint();
		}
	}

	void Start () {
		transform.Rotate(0f, Random.Range(0, 180), 0f);
	}
	
	void Update () {
		transform.Rotate(0f, rotationSpeed * Time.deltaTime, 0f);

		if(greenArrow != null)
			greenArrow.transform.LookAt(greenArrowPointTo.transform.position);
	}
}
