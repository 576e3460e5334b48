/*
 * Plays each sound cue once on one shared AudioSource, so cues can overlap instead of cutting each
 * other off. The instance survives scene loads, and a newer one destroys the older.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound cues at the volume of the settings.
/// </summary>
public class SoundManager : MonoBehaviour {

	private static SoundManager instance;
	public static SoundManager Instance {
		get { return instance; }
	}

	public AudioSource source;
	public AudioClip alertClip, closeClip, clickClip, congClip, veNhatClip, chiaBaiClip, countDownClip, danh1CayClip;
	public AudioClip danhNhieuCayClip, hetGioClip, nhanchipClip, questClip, roibanClip, screenClip, vanmoiClip, vaobanClip;
	private float volume = 1f;

	void Awake () {
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
		// Kept across scene loads so cues keep working after a screen change.
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Only later cues use the new value, because PlayOneShot fixes the volume of each cue when it
	/// starts.
	/// </summary>
	public void setVolume (float value) {
		volume = value;
	}

	private void Play (AudioClip clip) {
		source.PlayOneShot (clip, volume);
	}

	public void alert () { Play (alertClip); }
	public void close () { Play (closeClip); }
	public void click () { Play (clickClip); }
	public void cong () { Play (congClip); }
	public void veNhat () { Play (veNhatClip); }
	public void chiaBai () { Play (chiaBaiClip); }
	public void countDown () { Play (countDownClip); }
	public void danh1Cay () { Play (danh1CayClip); }
	public void danhNhieuCay () { Play (danhNhieuCayClip); }
	public void hetGio () { Play (hetGioClip); }
	public void nhanchip () { Play (nhanchipClip); }
	public void quest () { Play (questClip); }
	public void roiban () { Play (roibanClip); }
	public void screen () { Play (screenClip); }
	public void vanmoi () { Play (vanmoiClip); }
	public void vaoban () { Play (vaobanClip); }
}
