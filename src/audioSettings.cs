using UnityEngine;

/// <summary>
/// The game's sounds, on the sound object that lives across scenes: the background music and
/// one source for the effects.
/// </summary>
public class audioSettings : MonoBehaviour {

	public static audioSettings thisScript;

	public AudioSource backgroundSource;
	public AudioSource effectsSource;

	public AudioClip buttonsClip;
	public AudioClip ballClip;
	public AudioClip ballBodyClip;
	public AudioClip brushClip;
	public AudioClip coinsUpdateClip;
	public AudioClip levelUpClip;

	public bool isStartBrush;

	void Awake () {
		thisScript = this;
	}

	void Start () {
		playBackgroundSound();
	}

	public void playBackgroundSound()
	{
		backgroundSource.loop = true;
		backgroundSource.Play();
	}

	void playEffect(AudioClip clip, bool loop)
	{
		effectsSource.clip = clip;
		effectsSource.loop = loop;
		effectsSource.Play();
	}

	public void playButtonsSound()
	{
		playEffect(buttonsClip, false);
	}

	public void playBallSound()
	{
		playEffect(ballClip, false);
	}

	public void playBallBodySound()
	{
		playEffect(ballBodyClip, false);
	}

	/// <summary>
	/// The brush sound loops until stopAllSounds.
	/// </summary>
	public void playBrushSound()
	{
		isStartBrush = true;
		playEffect(brushClip, true);
	}

	public void playCoinsUpdate()
	{
		playEffect(coinsUpdateClip, false);
	}

	public void playLevelUp()
	{
		playEffect(levelUpClip, false);
	}

	public void stopAllSounds()
	{
		effectsSource.Stop();
		isStartBrush = false;
	}
}
