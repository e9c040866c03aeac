using UnityEngine;

public class RadarRacingCheckpointBehavior : MonoBehaviour {

	public int thisCheckpointNum;

	//green arrow for the first checkpoint
	public GameObject greenArrow;
	public GameObject greenArrowPointTo;

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.name == "Base") {//if colliding with car (Base from auto chassis)
			//hide it self
			gameObject.SetActive(false);

			//hiding green arrow (if contains)
			if (greenArrow != null) {
				greenArrow.SetActive(false);
			}

			//notifying that sthis checpoint is done
			RadarRacingGameplayDirector.Instance.DoneCheckpoint();
		}
	}

	// Update is called once per frame
	void Update () {
		if (greenArrow != null) {
			greenArrow.transform.LookAt(greenArrowPointTo.transform.position);
		}
	}
}
