/*
 * Drives a bus-selection screen where the MC object slides along world X between four bus stands
 * at 0, 30, 60 and 90. Next and Previous only set the MoveRight or MoveLeft flag and disable the
 * buttons, and Update does the movement. When a slide ends, BusMechanics snaps MC to the stand,
 * sets CurrBus and calls the matching UI_Options method to show price, lock and selected badges.
 * Cash, unlock flags and the chosen bus persist in PlayerPrefs under 'PlayerCash', 'BusN_Unlocked'
 * and 'SelectedBus', and Update re-reads 'SelectedBus' every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using PELDERIXAndroidInApp;

public class BusSelectionSceneScript : MonoBehaviour, IinAppPurchaseEvents {


	public GameObject Bus1;
	public GameObject Bus2;
	public GameObject Bus3;
	public GameObject Bus4;
	public GameObject BuyCoinButton;
	public int NewCashVal;
	public GameObject ButtonsParent;
	public GameObject NoCashDialog;
	public GameObject CurrBus;
	public GameObject SelectedBus;
	public float BusNumber;
	/// <summary>
	/// Set in the Inspector and cleared once a bus is bought or found unlocked in PlayerPrefs.
	/// </summary>
	public bool isBus2Locked;
	public bool isBus3Locked;
	public bool isBus4Locked;
	public int Bus2Val;
	public int Bus3Val;
	public int Bus4Val;
	public GameObject OrigTires;
	

	public GameObject MC;
	public Button NextUI;
	public Button PrevUI;
	public Button Unlock;
	public Button Select;
	public Button Back;
	public Text PlayerCashText;
	public Text CurrBusVal;
	public GameObject ValBG;
	public GameObject Selected;
	public GameObject Locked;
	
	public bool MoveRight;
	public bool MoveLeft;
	public float Speed;
	/// <summary>
	/// World X where MC stood when the current slide began; Update ends a slide once MC is 30 units
	/// away from it.
	/// </summary>
	public float CurrentPosX;
	
	public GameObject SelectSound;
	public GameObject NextSound;
	public GameObject PrevSound;
	public GameObject BuySound;
	public GameObject BuyFailSound;
	public GameObject BackSound;
	public GameObject PlaySound;
	public GameObject LSS_Button;
	
	public int PlayerCash;
	// Use this for initialization
	void Start () {

		// A coin purchase recorded by PurchaseSuccessful hides the buy-coin button on every later
		// visit.
		if(PlayerPrefs.GetInt("PurchaseSuccessBro") == 1)
		{
			BuyCoinButton.SetActive(false);
		}
		BusUnlockCheck();
	PlayerCash = PlayerPrefs.GetInt("PlayerCash");
	print(PlayerCash);

	// PlayerPrefs.GetInt returns 0 for a missing key, which matches no branch and leaves
	// SelectedBus unchanged; Update then hides LSS_Button while it is null.
	BusNumber =  PlayerPrefs.GetInt("SelectedBus");

	if (BusNumber == 1)
	{
		SelectedBus = Bus1;
	}
	
	if (BusNumber == 2)
	{
		SelectedBus = Bus2;
	}
	
	if (BusNumber == 3)
	{
		SelectedBus = Bus3;
	}
	
	if (BusNumber == 4)
	{
		SelectedBus = Bus4;
	}
			// If MC starts inside one of BusMechanics' windows, this snaps it to that stand and
			// sets the badges.
			CurrentPosX = MC.transform.position.x;
			BusMechanics();
		}
		
		
		// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel(0);
		
		PlayerCashText.text = PlayerCash.ToString();
		// Read every frame, so SelectedBus follows whatever value is currently stored.
		BusNumber =  PlayerPrefs.GetInt("SelectedBus");
		
		if (BusNumber == 1)
		{
			SelectedBus = Bus1;
		}
		
		if (BusNumber == 2)
		{
			SelectedBus = Bus2;
		}
		
		if (BusNumber == 3)
		{
			SelectedBus = Bus3;
		}
		
		if (BusNumber == 4)
		{
			SelectedBus = Bus4;
		}
		
		 if(SelectedBus == null)
		{
			LSS_Button.SetActive(false);
		}
		else 
			LSS_Button.SetActive(true);
		
		if(MoveRight)
		{
			// Slide right until MC is 30 units past the start. For example, Speed 60 with a 0.05 s
			// frame moves 3 units per frame, so starting from 0 MC reaches 30 on the tenth frame;
			// BusMechanics then removes any overshoot by snapping to 30.
			if(  MC.transform.position.x < CurrentPosX+30)
			{
				MC.transform.Translate(Vector3.right * Time.deltaTime * Speed);
				
				// On arrival the four buttons are re-enabled, and BusMechanics snaps MC and
				// refreshes the badges.
				if(!MoveRight || MC.transform.position.x >= CurrentPosX+30)
				{
					MoveRight = false;
					NextUI.interactable = true;
					PrevUI.interactable = true;
					Unlock.interactable = true;
					Select.interactable = true;
					BusMechanics();
				}
			}
		}
		
		if(MoveLeft)
		{
			
			if(  MC.transform.position.x > CurrentPosX-30)
			{
				
				MC.transform.Translate(Vector3.left * Time.deltaTime * Speed);
				
				if(!MoveLeft || MC.transform.position.x <= CurrentPosX-30)
				{
					MoveLeft = false;
					NextUI.interactable = true;
					PrevUI.interactable = true;
					Unlock.interactable = true;
					Select.interactable = true;
					BusMechanics();
				}
			}

			
		}
	
	
	
	}
	
	public void Next()
	{
		// A slide only starts below 90, the last stand; CurrentPosX is captured here so Update
		// measures the 30-unit step from this point.
		if(MC.transform.position.x < 90)
		{
		NextSound.audio.Play();
			CurrentPosX = MC.transform.position.x;
			MoveRight = true;
			MoveLeft = false;
			NextUI.interactable = false;
			PrevUI.interactable = false;
			Unlock.interactable = false;
			Select.interactable = false;
			
		}
	}
	
	public void Previous()
	{
		// A slide only starts right of 0, the first stand; the buttons stay disabled until Update
		// ends the slide.
		if(MC.transform.position.x > 0)
		{
		PrevSound.audio.Play();
			CurrentPosX = MC.transform.position.x;
			MoveLeft = true;
			MoveRight = false;
			NextUI.interactable = false;
			PrevUI.interactable = false;
			Unlock.interactable = false;
			Select.interactable = false;
		}
	}
	
	/// <summary>
	/// Bus 1 has no price or lock, so its price is always hidden and Unlock stays disabled; only
	/// the Selected badge and Select depend on whether bus 1 is the chosen bus.
	/// </summary>
	void UI_Options1()
	{
		
			CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = false;
			ValBG.SetActive(false);
		
		if(CurrBus == SelectedBus)
		{
			
			Selected.SetActive(true);
			Locked.SetActive(false);
			Select.interactable = false;
			Unlock.interactable = false;
		}
		else
		{
			Locked.SetActive(false);
			Selected.SetActive(false);
			Select.interactable = true;
			Unlock.interactable = false;
		}
	}
	/// <summary>
	/// There are three badge states: the chosen bus shows Selected; a locked bus shows its price,
	/// Locked and an active Unlock button; an unlocked bus enables Select. UI_Options3 and
	/// UI_Options4 repeat this with their own lock flag.
	/// </summary>
	void UI_Options2()
	{
	
		if(CurrBus == SelectedBus)
		{
			
	
			CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = false;
			ValBG.SetActive(false);
			
			Selected.SetActive(true);
			Locked.SetActive(false);
			Select.interactable = false;
			Unlock.interactable = false;	
		}
		else 
		{
			print ("UI2, else");
			Selected.SetActive(false);
		if(isBus2Locked)
		{
			CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = true;
			ValBG.SetActive(true);
			Selected.SetActive(false);
			Locked.SetActive(true);
			Select.interactable = false;
			Unlock.interactable = true;
		}
		else 
		{
			CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = false;
			ValBG.SetActive(false);
			Selected.SetActive(false);
			Locked.SetActive(false);
			Unlock.interactable = false;
			Select.interactable = true;
			
		}
		}
	}
	void UI_Options3()
	{
		if(CurrBus == SelectedBus)
		{
			
			
			CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = false;
			ValBG.SetActive(false);
			
			Selected.SetActive(true);
			Locked.SetActive(false);
			Select.interactable = false;
			Unlock.interactable = false;	
		}
		else
		{
			print ("UI3, else");
			Selected.SetActive(false);
			if(isBus3Locked)
			{
				CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = true;
				Selected.SetActive(false);
				ValBG.SetActive(true);
				Locked.SetActive(true);
				Select.interactable = false;
				Unlock.interactable = true;
			}
			else 
			{
				CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = false;
				ValBG.SetActive(false);
				Selected.SetActive(false);
				Locked.SetActive(false);
				Unlock.interactable = false;
				Select.interactable = true;
			}
		}
	}
	
	void UI_Options4()
	{
	
		if(CurrBus == SelectedBus)
		{
			
			
			CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = false;
			ValBG.SetActive(false);
			Selected.SetActive(true);
			Locked.SetActive(false);
			Select.interactable = false;
			Unlock.interactable = false;
		}
		else
		{
			print ("UI4, else");
			Selected.SetActive(false);
			if(isBus4Locked)
			{
				CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = true;
				ValBG.SetActive(true);
				Selected.SetActive(false);
				Locked.SetActive(true);
				Select.interactable = false;
				Unlock.interactable = true;
			}
			else 
			{
				CurrBusVal.GetComponent<UnityEngine.UI.Text>().enabled = false;
				ValBG.SetActive(false);
				Selected.SetActive(false);
				Locked.SetActive(false);
				Unlock.interactable = false;
				Select.interactable = true;
			}
		}
	}
	
	/// <summary>
	/// The windows are 8 units wide around 30, 60 and 90 but run from -1 to 5 around 0. A position
	/// in none of them, such as 15, leaves CurrBus and the badges unchanged. The price text is
	/// written before the UI_Options call that decides whether to show it.
	/// </summary>
	void BusMechanics()
	{
		CurrentPosX = MC.transform.position.x;
		if(CurrentPosX > -1 && CurrentPosX < 5)
		{
			MC.transform.position = new Vector3(0, MC.transform.position.y, MC.transform.position.z);
			CurrBus = Bus1;
			UI_Options1();
		}
		
		if(CurrentPosX > 27 && CurrentPosX < 35)
		{
			MC.transform.position = new Vector3(30, MC.transform.position.y, MC.transform.position.z);
			CurrBusVal.text = Bus2Val.ToString();
			CurrBus = Bus2;
			UI_Options2();
		}
		if(CurrentPosX > 57 && CurrentPosX < 65)
		{
			MC.transform.position = new Vector3(60, MC.transform.position.y, MC.transform.position.z);
			CurrBusVal.text = Bus3Val.ToString();
			CurrBus = Bus3;
			UI_Options3();
		}
		if(CurrentPosX > 87 && CurrentPosX < 95)
		{
			MC.transform.position = new Vector3(90, MC.transform.position.y, MC.transform.position.z);
			CurrBusVal.text = Bus4Val.ToString();
			CurrBus = Bus4;
			UI_Options4();
		}
	}
	
	
	
	/// <summary>
	/// Buying needs cash at least equal to the price: with 5000 cash, a 5000 bus leaves 0 and
	/// unlocks. Too little cash hides ButtonsParent and shows NoCashDialog until NoCash_OK reverses
	/// that. Buying does not select the bus.
	/// </summary>
	public void UnlockBuy()
	{
		if(CurrBus == Bus2)
		{
			if(Bus2Val > PlayerCash)
			{
			print ("Not enough Cash");
			ButtonsParent.SetActive(false);
			NoCashDialog.SetActive(true);
			BuyFailSound.audio.Play();
			}
			else
			{
				PlayerCash = PlayerCash-Bus2Val;
				print ("New Player Cash Val: " + PlayerCash);

				
				
				
				// Cash and the unlock flag are saved immediately, so Start and BusUnlockCheck see
				// them on the next visit.
				PlayerPrefs.SetInt ("PlayerCash" ,PlayerCash);
				print ("New Player Cash PP Val: " + PlayerPrefs.GetInt("PlayerCash") );
				
				
				isBus2Locked = false;
				PlayerPrefs.SetInt ("Bus2_Unlocked" , 1);
				UI_Options2();
				BuySound.audio.Play();
			}
				
		}

		if(CurrBus == Bus3)
		{
			if(Bus3Val > PlayerCash)
			{
			print ("Not enough Cash");
			ButtonsParent.SetActive(false);
			NoCashDialog.SetActive(true);
			BuyFailSound.audio.Play();
			}
			else
			{
				PlayerCash = PlayerCash-Bus3Val;
				PlayerPrefs.SetInt ("PlayerCash" ,PlayerCash);
				isBus3Locked = false;
				PlayerPrefs.SetInt ("Bus3_Unlocked" , 1);
				UI_Options3();
				BuySound.audio.Play();
			}
				
		}
		
		if(CurrBus == Bus4)
		{
			if(Bus4Val > PlayerCash)
			{
			print ("Not enough Cash");
			ButtonsParent.SetActive(false);
			NoCashDialog.SetActive(true);
			BuyFailSound.audio.Play();
			}
			else
			{
				PlayerCash = PlayerCash-Bus4Val;
				PlayerPrefs.SetInt ("PlayerCash" ,PlayerCash);
				isBus4Locked = false;
				PlayerPrefs.SetInt ("Bus4_Unlocked" , 1);
				UI_Options4();
				BuySound.audio.Play();
			}
				
		}
	}
	
	/// <summary>
	/// Stores CurrBus's index as 'SelectedBus', the key BusSelectScript and Update read back, then
	/// redraws the badges so Select greys out.
	/// </summary>
	public void SelectBus()
	{
		SelectSound.audio.Play();
		if(CurrBus == Bus1)
		{
			PlayerPrefs.SetInt("SelectedBus", 1);
			SelectedBus = Bus1;
			UI_Options1();
		}
		
		if(CurrBus == Bus2)
		{
			PlayerPrefs.SetInt("SelectedBus", 2);
			SelectedBus = Bus2;
			UI_Options2();
		}
		
		if(CurrBus == Bus3)
		{
			PlayerPrefs.SetInt("SelectedBus", 3);
			SelectedBus = Bus3;
			UI_Options3();
		}
		
		if(CurrBus == Bus4)
		{
			PlayerPrefs.SetInt("SelectedBus", 4);
			SelectedBus = Bus4;
			UI_Options4();
		}
		
	}
	
	/// <summary>
	/// Only a stored value of exactly 1 clears a lock; any other value keeps the Inspector setting.
	/// </summary>
	void BusUnlockCheck()
	{
		if(PlayerPrefs.GetInt("Bus2_Unlocked") == 1)
		{
			isBus2Locked = false;
		}
			
		if(PlayerPrefs.GetInt("Bus3_Unlocked") == 1)
		{
			isBus3Locked = false;
		}
			
		if(PlayerPrefs.GetInt("Bus4_Unlocked") == 1)
		{
			isBus4Locked = false;
		}
	}
	
	public void NoCash_OK()
	{
		NoCashDialog.SetActive(false);
		ButtonsParent.SetActive(true);
	}
	
	public void Back_Button()
	{
		BackSound.audio.Play();
		StartCoroutine(BackDelay());
	}
	
IEnumerator BackDelay()
{
	// The half-second wait lets the back sound play before scene 0 loads; PlayDelay does the same
	// before loading the scene named LSS.
	yield return new WaitForSeconds(0.5f);
	Application.LoadLevel(0);
}

	


public void LSS()
{
		PlaySound.audio.Play();
	StartCoroutine(PlayDelay());
}
	
IEnumerator PlayDelay()
{
	yield return new WaitForSeconds(0.5f);
	Application.LoadLevel("LSS");
}
	
	/// <summary>
	/// Re-reads the stored cash, adds 20000 (3500 becomes 23500), saves it, removes ads and sets
	/// the flag that Start uses to hide the buy-coin button.
	/// </summary>
	public void PurchaseSuccessful(string Id)
	{
		PelderixAdSdk.MelrovikAds.removeAllAds();
		PlayerCash = PlayerPrefs.GetInt("PlayerCash");
		NewCashVal = PlayerCash + 20000;
		PlayerCash = NewCashVal;
		PlayerPrefs.SetInt("PlayerCash", NewCashVal);
		PlayerPrefs.SetInt("PurchaseSuccessBro", 1);
		BuyCoinButton.SetActive(false);
	}
	
	public void BuyCoins()
	{
		handlerIAPItem ("com.example.cityroadtouristbusdriver.coins");
	}
	
	public void handlerIAPItem(string id)
	{
		// Passes this component, as its IinAppPurchaseEvents implementation, along with the
		// product id.
		AndroidInAppPurchases.PurchaseItem (id, this);
	}
	
}
