using UnityEngine;

/// <summary>
/// The talking pet: while speechActive is set it records from the microphone (at most
/// maxRecordTime seconds); when it is cleared it plays the recording back, then resumes the
/// background music. Meanwhile the pet's idle time stands still (isSpeach).
/// </summary>
public class AudioGrab : MonoBehaviour {

	public bool speechActive;
	public int maxRecordTime = 20;
	public int frequency = 44100;

	private AudioSource source;
	private bool isRecording;
	private float recordStart, playStart, recordLength;

	void Start () {
		source = GetComponent<AudioSource>();
	}

	void Update () {
		if (speechActive && !isRecording)
		{
			isRecording = true;
			recordStart = Time.time;
			source.clip = Microphone.Start(null, false, maxRecordTime, frequency);
			playerProperties.myProp.isRecord = true;
			playerProperties.myProp.isSpeach = true;
		}
		else if (!speechActive && isRecording)
		{
			isRecording = false;
			Microphone.End(null);
			playerProperties.myProp.isRecord = false;
			// Only the recorded part is played back.
			recordLength = Time.time - recordStart;
			playStart = Time.time;
			source.Play();
			playerProperties.myProp.isPlay = true;
		}
		else if (playerProperties.myProp.isPlay && Time.time - playStart >= recordLength)
		{
			source.Stop();
			playerProperties.myProp.isPlay = false;
			playerProperties.myProp.isSpeach = false;
			audioSettings.thisScript.backgroundSource.Play();
		}
	}
}
