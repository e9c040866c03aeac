/*
 * Spins a checkpoint marker and points its arrow each frame. When a collider on an object named
 * "Base" enters, it hides itself and tells the race director to advance.
 */
using System;
using UnityEngine;

public class TimeRaceCheckpointBehavior : MonoBehaviour
{
	public int thisCheckpointNum;
	public GameObject greenArrow;
	public GameObject greenArrowPointTo;
	
	private float rotationSpeed = 60f;
	
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "Base")
		{
			gameObject.SetActive(false);
			
			TimeRacingGameplayDirector.Instance.DoneCheckpoint();
		}
	}

	void Start()
	{
		transform.Rotate(0f, UnityEngine.Random.Range(0, 180), 0f);
	}

	void Update()
	{
		transform.Rotate (0, rotationSpeed * Time.deltaTime, 0);
		
		if (greenArrow != null)
		{
			greenArrow.transform.LookAt(greenArrowPointTo.transform.position);
		}
	}
}
