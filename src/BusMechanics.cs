using UnityEngine;

public class BusMechanics : MonoBehaviour {

	public GameObject MC;
	public float BusNumber;
	public GameObject Bus1;
	public GameObject Bus2;
	public GameObject Bus3;
	public GameObject Bus4;
	public GameObject CurrBus;
	// Use this for initialization
	void Start () {
		
		// GetInt returns 0 when SelectedBus was never saved; the value is held as a float.
		BusNumber =  PlayerPrefs.GetInt("SelectedBus");
		BusMech();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void BusMech()
	{

		if(MC.transform.position.x >= -1f)
		{
			if(MC.transform.position.x <= 5f)
			{
				
			}
		}
	}
}
