/*
 * Sits on the player's car. The on-screen pedals and the race directors set the five inputs; each
 * frame they are handed to the car's vehicle controller. It also takes the gameplay director's
 * messages: pause stops and restarts the controller, respawn sets the car back on its wheels where
 * it stands, repair goes to the car's damage component.
 */
using UnityEngine;

public class DriveControllerScript : MonoBehaviour {
    public static DriveControllerScript instance;

    public bool Throttle;
    public bool Reverse;
    public bool LeftSteer;
    public bool RightSteer;
    public bool HandBreak;

    private EVP.VehicleController vehicle;
    private EVP.VehicleDamage damage;

    void Awake() {
        instance = this;
        vehicle = GetComponent<EVP.VehicleController>();
        damage = GetComponent<EVP.VehicleDamage>();
    }

    void Update() {
        vehicle.throttleInput = Throttle ? 1f : 0f;
        vehicle.brakeInput = Reverse ? 1f : 0f;
        vehicle.steerInput = (RightSteer ? 1f : 0f) - (LeftSteer ? 1f : 0f);
        vehicle.handbrakeInput = HandBreak ? 1f : 0f;
    }

    void PauseMessage(bool pause) {
        vehicle.enabled = !pause;
    }

    // Lifts the car a little and levels it, keeping its heading.
    void RespawnMessage() {
        transform.position = transform.position + new Vector3(0f, 1f, 0f);
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
    }

    void RepairMessage() {
        damage.Repair();
    }
}
