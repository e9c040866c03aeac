/*
 * Carries the garage's car pick (spawnCarIndex: 0 the first car, 1 the priora) into the gameplay
 * scenes. The first copy is kept across scene loads; a copy woken later, when the main menu scene
 * loads again, removes itself so the pick is not lost.
 */
using UnityEngine;

public class DontDestroySingleton : MonoBehaviour {
    public static DontDestroySingleton Instance { get; private set; }

    public int spawnCarIndex;

    void Awake() {
        if (Instance != null && Instance != this) {
            Destroy(this);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
    }
}
