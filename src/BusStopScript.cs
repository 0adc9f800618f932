/*
 * Acts as a bus stop trigger. The first time an object whose root is tagged 'Bus' enters, it shows
 * the parking ring, sends HandBrakeDown to 'Main' every frame while HandBreak is set, and starts
 * the passenger coroutine. After 2 s that coroutine starts the passenger's spline walk; 4 s later
 * it hides the passenger, sets the map's Picked flag and clears HandBreak.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BusStopScript : MonoBehaviour {

	public GameObject Passenger1;
	public GameObject Main;
	public Image ParkingP;
	public Image PakingCircle;
	public GameObject P_Gui;
	public bool HandBreak;
	public bool HB_UP_Once;
	public bool Parking;
	public bool PassangerPick1;
	
	public GameObject MapCam;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	
		
		if (HandBreak)
		{
			GameObject.Find ("Main").SendMessage("HandBrakeDown");
		}
		
		
		if(Parking)
		{
			// The ring grows 0.01 per frame, so it fills in 100 frames.
			PakingCircle.fillAmount = PakingCircle.fillAmount + 0.01f;
		}
		
		if(PakingCircle.fillAmount >= 1)
		{
			
			Parking = false;
			PakingCircle.fillAmount = 0;
			P_Gui.SetActive(false);
			GameObject.Find ("Main").SendMessage("HandBrakeDown");
			GameObject.Find ("Main").SendMessage("HandBrakeUp");
			// Disabling the component stops Update but not the running coroutine, which still
			// finishes the passenger sequence.
			GetComponent<BusStopScript>().enabled = false;
		}
	
	}
	
	public void PassIn()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.collider.transform.root.tag == "Bus" && !PassangerPick1)
		{
			PassangerPick1 = true;
			P_Gui.SetActive(true);
			HandBreak = true;
			Parking = true;

			StartCoroutine(PassangerEnterDelay());
		}
	}
	
	
	
	IEnumerator PassangerEnterDelay()
	{
		yield return new WaitForSeconds(2);
		Passenger1.GetComponent<SWS.splineMove>().enabled = true;

		yield return new WaitForSeconds(4);
		Passenger1.SetActive(false);
		MapCam.GetComponent<ShowMapScript>().Picked = true;
		HandBreak = false;

	}
	
	
}
