/*
 * When the crash-fail screen starts, it plays the sound on 'CrashFailSound', sets a PlayerPrefs
 * flag, requests one of five interstitials chosen by the stored 'Ads' counter, and hides the
 * gameplay controls. Restart and MainMenu then reload a scene.
 */
using UnityEngine;

public class CrashFailScript : MonoBehaviour {

	public GameObject GP_Controls;
	// Use this for initialization
	void Start () {
		GameObject.Find("CrashFailSound").audio.Play();
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		int Randomised_Ads = PlayerPrefs.GetInt("Ads");
	
		// The counter mod 5 rotates through the five tags and is saved one higher: a counter of 7
		// gives 7 % 5 = 2, requests the third tag and saves 8. A negative counter matches no
		// branch and is not advanced.
		if (Randomised_Ads%5==0)
		{
		PelderixAdSdk.MelrovikAds.getInterestitial("AppLovinTag");
		PelderixAdSdk.MelrovikAds.logScreen("Applovin Interstitial");
		Debug.Log("Applovin Interstitial");
		Randomised_Ads = Randomised_Ads+1;
		PlayerPrefs.SetInt("Ads",Randomised_Ads);
		}
		
		else if (Randomised_Ads%5==1)
		{
		PelderixAdSdk.MelrovikAds.getInterestitial("GamePlay");
		Debug.Log("Admob Interstitial");
		PelderixAdSdk.MelrovikAds.logScreen("Admob Interstitial");
		Randomised_Ads = Randomised_Ads+1;
		PlayerPrefs.SetInt("Ads",Randomised_Ads);
		}
		
		else if (Randomised_Ads%5==2)
		{
		PelderixAdSdk.MelrovikAds.getInterestitial("GamePlay1");
		PelderixAdSdk.MelrovikAds.logScreen("chartboost Interstitial");
		Debug.Log("chartboost Interstitial");
		Randomised_Ads = Randomised_Ads+1;
		PlayerPrefs.SetInt("Ads",Randomised_Ads);
		}
		
		else if (Randomised_Ads%5==3)
		{
		PelderixAdSdk.MelrovikAds.getInterestitial("GamePlay2");
		PelderixAdSdk.MelrovikAds.logScreen("Admob Interstitial");
		Debug.Log("Admob Interstitial");
		Randomised_Ads = Randomised_Ads+1;
		PlayerPrefs.SetInt("Ads",Randomised_Ads);
		}
		
		else if (Randomised_Ads%5==4)
		{
		PelderixAdSdk.MelrovikAds.getInterestitial("GamePlay3");
		PelderixAdSdk.MelrovikAds.logScreen("Heyzap Interstitial");
		Debug.Log("Heyzap Interstitial"); 
		Randomised_Ads = Randomised_Ads+1;
		PlayerPrefs.SetInt("Ads",Randomised_Ads);
		}
		
		GP_Controls.SetActive(false);
	}
	
	void Awake() {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Restart()
	{
		// Time.timeScale carries across scene loads, so both exits reset it to 1 before loading.
		Time.timeScale = 1.0f;
		Application.LoadLevel(Application.loadedLevel);
	}
	public void MainMenu()
	{
		Time.timeScale = 1.0f;
		Application.LoadLevel(0);
	}
		
}
