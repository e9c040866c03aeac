/*
 * Makes its object drift gently around its starting position.
 */
using UnityEngine;

public class MovingCamera : MonoBehaviour 
{
	private Vector3 origin;
	private Vector3 target;
	private float ratio = 0.01f;
	
	void Start () 
	{
		origin = transform.position;
		// The first target is picked after 0.01 s, then a new one every 2 s.
		InvokeRepeating ("ChangeTarget", 0.01f, 2f);
	}
	
	void Update () 
	{
		// Each frame closes 1% of the remaining gap, so the motion eases out and its speed depends
		// on the frame rate.
		transform.position = Vector3.Lerp (transform.position, target, ratio);
	}
	
	void ChangeTarget ()
	{
		// Offsets stay within 0.08 of the start on x and y; z never changes.
		float x = Random.Range (-0.08f, 0.08f);
		float y = Random.Range (-0.08f, 0.08f);
		target = new Vector3 (origin.x + x, origin.y + y, origin.z);
	}
}
