using UnityEngine;

public class AudioScript : MonoBehaviour {

	private static bool AudioBegin = false;
	// Use this for initialization
	void Awake () {
		// The static flag outlives scene loads, so later copies of this object return early
		// instead of playing a second track.
		if(AudioBegin)
			return;
		AudioBegin = true;
		audio.Play();
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName.Contains("Level"))
		{
			AudioBegin = false;
			Destroy(gameObject);
		}
	
	}
}
