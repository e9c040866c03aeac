/*
 * The speedometer on screen: shows the speed in km/h and the gear that the car's
 * CarSpeedometrBehavior sends each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUISpeedometrBehavior : MonoBehaviour {
    public static GUISpeedometrBehavior Instance { get; private set; }

    public Text speedText;
    public Text gearText;

    void Awake() {
        Instance = this;
    }

    public void UpdateSpeedometr(int speed, int gear) {
        speedText.text = speed.ToString();
        gearText.text = gear.ToString();
    }
}
