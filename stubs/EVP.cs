// Stands in for the vehicle physics package (namespace EVP). No physics is rebuilt: the host sets
// speed as the physics would, and the controller only holds the inputs it is handed.
using System;
using UnityEngine;

namespace EVP {
    public class VehicleController : MonoBehaviour {
        public float speed;             // m/s
        public float throttleInput;     // 0..1
        public float brakeInput;        // 0..1 (brakes, then backs the car when stopped)
        public float steerInput;        // -1 left .. 1 right
        public float handbrakeInput;    // 0..1
    }

    public class VehicleAudio : MonoBehaviour {
        public int simulatedGear;
    }

    public class VehicleDamage : MonoBehaviour {
        public void Repair() {
            Console.WriteLine("VehicleDamage: " + gameObject.name + " repaired");
        }
    }
}
