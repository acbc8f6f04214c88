using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource audio;

	// Use this for initialization
	void Start () {
		// Kept across scene loads so playback continues when levels change.
		DontDestroyOnLoad (this);
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
