/*
 * Reads the vehicle's speed, converts it to km/h, and sends it with the current gear from the
 * vehicle's audio component to the GUI speedometer each frame, when one exists.
 */
using UnityEngine;

public class CarSpeedometrBehavior : MonoBehaviour {
    public static CarSpeedometrBehavior Instance { get; private set; }

    private EVP.VehicleController target;
    private EVP.VehicleAudio vehicleAudio;

    private void Awake() {
        Instance = this;
    }
    // Возвращает текущую скорость в Км/ч
    public int GetCurrentSpeedInKmph() {
        // Multiplying by 3.6 converts meters per second to km/h, and the cast truncates; for
        // example, 10.5 m/s gives 37.8, returned as 37.
        return (int)(target.speed * 3.6f);
    }

    void Start () {
        if (target == null)
        {
            target = GetComponent<EVP.VehicleController>();
        }
        // The gear is read from VehicleAudio's simulatedGear, so that component must be on the
        // same object as the controller.
        vehicleAudio = target.GetComponent<EVP.VehicleAudio>();
    }

    void Update () {
        if (GUISpeedometrBehavior.Instance != null) {
            GUISpeedometrBehavior.Instance.UpdateSpeedometr((int)(target.speed * 3.6f), vehicleAudio.simulatedGear);
        }
    }
}
