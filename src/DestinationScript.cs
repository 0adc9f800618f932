/*
 * Acts as a destination trigger. When an object whose root is tagged 'Bus' first enters, the
 * parking ring fills 0.01 per frame and is hidden after 100 frames, and HandBrakeDown goes to
 * 'Main' every frame while HandBreak is set. After 2 s the exit passenger appears and 'ThankYou'
 * plays; 2 s later UIScript.LevelComplete is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DestinationScript : MonoBehaviour {

	public GameObject UIScriptObj;
	public GameObject P_Gui;
	public GameObject Bus_LadyExit;
	public Image ParkingP;
	public Image PakingCircle;
	public bool HandBreak;
	public bool EnteredOnce;
	public bool Parking;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (HandBreak)
		{
			//stop
			GameObject.Find ("Main").SendMessage("HandBrakeDown");
			print ("HB true Call");
		}
		
		if(Parking)
		{
			PakingCircle.fillAmount = PakingCircle.fillAmount + 0.01f;
		}
		
		if(PakingCircle.fillAmount >= 1)
		{
			
			Parking = false;
			PakingCircle.fillAmount = 0;
			P_Gui.SetActive(false);
		}
	
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.tag == "Bus" && !EnteredOnce)
		{
			Parking = true;
			HandBreak = true;
			EnteredOnce = true;
			P_Gui.SetActive(true);
			StartCoroutine(PassangerExitDelay());
		}
	}
	
	IEnumerator PassangerExitDelay()
	{
		yield return new WaitForSeconds(2);
		Bus_LadyExit.SetActive(true);
		GameObject.Find("ThankYou").audio.Play();
		
		yield return new WaitForSeconds(2);
		UIScriptObj.GetComponent<UIScript>().LevelComplete();
		
	}
	
}
