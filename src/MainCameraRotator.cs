/*
 * Spins its object about the world Y axis at a steady rate, one step each frame.
 */
using UnityEngine;

public class MainCameraRotator : MonoBehaviour
{
	public float ratationSpeed = 5f;

	private Transform owner;

	// rotation values
	private Vector3 rotationDir = Vector3.zero;
	private float time;

	public void Start ()
	{
		owner = transform;
	}

	public void Update ()
	{
		autoRotate ();
	}

	private void autoRotate ()
	{
		// Scaling by deltaTime makes ratationSpeed a rate in degrees per second: at 5, a full turn
		// takes 72 seconds whatever the frame rate.
		time = Time.deltaTime;
		rotationDir = new Vector3 (0f, time * ratationSpeed, 0f);
		owner.Rotate (rotationDir, Space.World);
	}
}
