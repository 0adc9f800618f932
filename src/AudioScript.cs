using UnityEngine;

public class AudioScript : MonoBehaviour {

	public AudioScript ()
	{
	}
	private static bool AudioBegin = false;
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName.Contains("Level"))
			Destroy(gameObject);
	
	}
}
