/*
 * Makes the object pulse: its scale grows by pulsingSpeed each frame up to untilSize, then shrinks
 * back to its starting x scale, repeating for as long as it is enabled.
 */
using UnityEngine;

public class GuiButtonPulsing : MonoBehaviour {
  private float startSize;
  public float untilSize = 1.5f;
  //step of the button size change per frame
  public float pulsingSpeed = 0.02f;
  //true if currently pulsing to untilSize
  bool pulsingTrigger = true;

  // Use this for initialization
  void Start() {
    //set start scale size
    startSize = transform.localScale.x;
  }

  // Update is called once per frame
  void Update() {
    //animation begins here
    if (pulsingTrigger) {
      //pulsing to untilSize
      if (transform.localScale.x < untilSize) {
        // All three axes change by the same step, but only x is tested. From 1.0 at 0.02 per
        // frame, the scale reaches about 1.5 after roughly 25 frames, so the pulse rate depends on
        // frame rate.
        transform.localScale = new Vector3(transform.localScale.x + pulsingSpeed, transform.localScale.y + pulsingSpeed, transform.localScale.z + pulsingSpeed);
      } else pulsingTrigger = !pulsingTrigger;
    } else {
      //pulsing to start size
      if (transform.localScale.x > startSize) {
        transform.localScale = new Vector3(transform.localScale.x - pulsingSpeed, transform.localScale.y - pulsingSpeed, transform.localScale.z - pulsingSpeed);
      } else pulsingTrigger = !pulsingTrigger;
    }
  }
}
