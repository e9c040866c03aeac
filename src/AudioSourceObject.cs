/*
 * Plays interface sounds through the single AudioSource on this object. Awake stores the component
 * in the static instance field and sets the volume, so callers use instance after Awake has run.
 * Each Play method picks its clip and fires it as a one-shot.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add an AudioSource when one is missing, so GetComponent in Awake
/// finds one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioSourceObject : MonoBehaviour {
    public static AudioSourceObject instance;
    private AudioSource source;

    public AudioClip purchaseSound;
    public AudioClip buttonForwardClickSound;
    public AudioClip buttonBackClickSound;
    public AudioClip rewardSound;
    public AudioClip notificationSound;
    /// <summary>
    /// Nothing in this code changes it, so every sound plays at volume 1.0.
    /// </summary>
    private float soundVolume = 1.0f;

    public void Awake() {
        instance = this;
        source = gameObject.GetComponent<AudioSource>();

        source.volume = soundVolume;
    }

    public void PlayPurchaseSound() {
        source.clip = purchaseSound;
        // PlayOneShot lets a new sound overlap one still playing instead of cutting it off.
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }

    public void PlayClickForwardSound() {
        source.clip = buttonForwardClickSound;
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }

    public void PlayClickBackSound() {
        source.clip = buttonBackClickSound;
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }

    public void PlayRewardSound() {
        source.clip = rewardSound;
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }

    public void PlayNotificationSound() {
        source.clip = notificationSound;
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }
}
