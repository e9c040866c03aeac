/*
 * Spawns the player's car when the scene wakes and passes pause, respawn and repair requests to it
 * by message. It also reports gameplay time to analytics and keeps a marker arrow above the car.
 * Awake picks the prefab from DontDestroySingleton's spawnCarIndex, falling back to the priora
 * prefab when that singleton is absent. turnOffDamage selects the no-damage variant and also
 * disables VehicleDamage. The spawned car is then tuned, and its FPView child is found by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameplayDirector : MonoBehaviour {
  public static GameplayDirector Instance {
    get;
    private set;
  }

  //car prefabs
  public GameObject theCar;
  public Transform shesterkaPrefab;
  public Transform shesterkaNoDamagePrefab;
  public Transform prioraPrefab;
  public Transform prioraNoDamagePrefab;

  public GameObject spawnPoint;
  public GameObject mainCameraAnchor;

  public Transform FPView;

  private int collectedBonuses;
  //hard-fixed 20 bonuses in any level
  private int totalAmountOfBonuses = 20;

  private int totalGameplaySeconds;
  private float analyticsTickEverySeconds = 30f;
  private float analyticsTickTimer;

  public bool turnOffDamage;

  /// <summary>
  /// SendMessage goes to whatever object theCar holds at that moment; with the default options it
  /// logs an error if no component there has a matching method.
  /// </summary>
  public void SetGameplayPause(bool pause) {
    Instance.theCar.SendMessage("PauseMessage", pause);
  }

  public void RespawnPlayerCar() {
    Instance.theCar.SendMessage("RespawnMessage");
  }

  public void RepairPlayerCar() {
    Instance.theCar.SendMessage("RepairMessage");
  }

  public GameObject greenArrow;

  void Awake() {
    Instance = this;

    StartCoroutine("DelayedAnalyticsUpdate");

    analyticsTickTimer = analyticsTickEverySeconds;

    Transform spawnedCar = null;

    Debug.Log("DontDestroySingleton.Instance = " + DontDestroySingleton.Instance);

    if (DontDestroySingleton.Instance == null) {
      //if no player data is created a fancy car will appear
      spawnedCar = Instantiate(turnOffDamage ? prioraNoDamagePrefab : prioraPrefab, spawnPoint.transform.position, Quaternion.identity);
      Instance.theCar = spawnedCar.gameObject;
    } else {
      // An index other than 0 or 1 spawns nothing and leaves spawnedCar null, so tuning and the
      // FPView search are skipped.
      switch (DontDestroySingleton.Instance.spawnCarIndex) {
      case 0:
        spawnedCar = Instantiate(turnOffDamage ? shesterkaNoDamagePrefab : shesterkaPrefab, spawnPoint.transform.position, Quaternion.identity);
        Instance.theCar = spawnedCar.gameObject;
        break;
      case 1:
        spawnedCar = Instantiate(turnOffDamage ? prioraNoDamagePrefab : prioraPrefab, spawnPoint.transform.position, Quaternion.identity);
        Instance.theCar = spawnedCar.gameObject;
        break;
      }
    }

    if (theCar != null && turnOffDamage)
      theCar.GetComponent<EVP.VehicleDamage>().enabled = false;

    if (spawnedCar != null) {
      // The flag is true for the priora car, including the fallback used when no
      // DontDestroySingleton exists.
      Ta4kaTuning.Instance.TuneThisCar(spawnedCar, DontDestroySingleton.Instance == null || DontDestroySingleton.Instance.spawnCarIndex == 1);

      FPView = Search(spawnedCar, "FPView");
    }
  }

  IEnumerator DelayedAnalyticsUpdate() {
    yield return new WaitForSeconds(1f);
  }

  /// <summary>
  /// Depth-first search that checks the node itself before its children in order, returning the
  /// first match or null.
  /// </summary>
  public Transform Search(Transform target, string name) {
    if (target.name == name) return target;
    for (int i = 0; i < target.childCount; ++i) {
      Transform found = Search(target.GetChild(i), name);
      if (found != null) return found;
    }
    return null;
  }

  // Update is called once per frame
  void Update() {
    analyticsTickTimer -= Time.deltaTime;

    // Adds the whole interval rather than the measured time, so reports read 30, 60, 90 seconds;
    // any overshoot of the timer below zero is dropped.
    if (analyticsTickTimer <= 0) {
      totalGameplaySeconds += (int)analyticsTickEverySeconds;
      analyticsTickTimer = analyticsTickEverySeconds;

      AnalyticsDirector.Instance.GameplayTick(totalGameplaySeconds);
    }

    // While the arrow is active, it follows the car's local position, 2.3 units higher, every
    // frame.
    if (greenArrow != null)
      if (greenArrow.activeSelf)
        greenArrow.transform.localPosition = new Vector3(theCar.transform.localPosition.x, theCar.transform.localPosition.y + 2.3f, theCar.transform.localPosition.z);
  }
}
