using UnityEngine;

public class BusCamSwitch : MonoBehaviour {
	
	public WheelCollider FLW;
	
	public GameObject MC; 
	public GameObject BusSmoke;

	// Use this for initialization
	void Start () {
		FLW = GameObject.Find("WheelFL").GetComponent<WheelCollider>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void CamSwitch()
	{
		// SendMessage finds CameraSwitch by name, so renaming that method fails at run time, not
		// at compile time.
		MC.SendMessage("CameraSwitch");
	}
}
