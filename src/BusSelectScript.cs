using UnityEngine;

public class BusSelectScript : MonoBehaviour {


	public GameObject Bus1;

	public GameObject Bus2;

	public GameObject Bus3;

	public GameObject Bus4;
	public GameObject Bus4Tires;
	public GameObject OriginalTires; // original tires to be made inactive when Bus4 is selected

	public float BusNumber;

	// Use this for initialization
	void Start () {
	
		PelderixAdSdk.MelrovikAds.destroyBanners();


		BusNumber =  PlayerPrefs.GetInt("SelectedBus");

		// Only 1 to 4 activate a bus; 0, returned when nothing was saved, activates none.
		if (BusNumber == 1)
		{
			Bus1.SetActive(true);
		}
		if (BusNumber == 2)
		{
			Bus2.SetActive(true);
		}
		if (BusNumber == 3)
		{
			Bus3.SetActive(true);
		}
		if (BusNumber == 4)
		{
			Bus4.SetActive(true);
			// Bus4 carries its own tires, so the shared set is hidden.
			OriginalTires.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	if (Input.GetKeyDown(KeyCode.Escape))
		GameObject.Find("UIScript").GetComponent<UIScript>().PauseClick();
	}
}
