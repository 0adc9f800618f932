using UnityEngine;

public class ShowMapScript : MonoBehaviour {

	public bool Picked;
	public GameObject BusStopMarker;
	public GameObject DestinationMarker;

	// Update is called once per frame
	void Update () {
		BusStopMarker.SetActive(!Picked);
		DestinationMarker.SetActive(Picked);
	}
}
