// The example host: it does the engine's part and no more. It lays out the game's scenes as their scene files
// would (Menu, BusSelection, LSS, Level1), loads scene 0, then runs the typed commands of README.md, one a line.
using System;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	/// <summary>
	/// Builds scene 0 first, then feeds each console line to Run until input ends, so a script
	/// piped in runs to its last line and exits.
	/// </summary>
	public static void Main () {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start () {
		// The scenes are kept in build order, so indices 0 Menu, 1 BusSelection, 2 LSS and 3
		// Level1 are what numeric loads and LoadLevel(int) refer to; LSS builds nothing, so
		// loading it only clears the previous scene.
		Player.scenes = new (string, Action)[] { ("Menu", Menu), ("BusSelection", BusSelection), ("LSS", () => { }), ("Level1", Level1) };
		// LoadLevel only records the wanted index; the Frame that follows builds Menu and gives
		// its scripts Awake and Start at the end of that frame.
		Application.LoadLevel(0);
		Player.Frame();
	}

	/// <summary>
	/// Searches every live object, active or not, and returns the first with that name; a missing
	/// name throws, which Run reports as "can't: no object is named X".
	/// </summary>
	public static GameObject Named (string name) => Player.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object is named " + name);

	public static void Run (string line) {
		// Splitting with RemoveEmptyEntries lets words be separated by any run of spaces; a
		// missing argument such as "click" alone throws IndexOutOfRange, which the catch below
		// turns into one "can't:" line.
		string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped without being echoed.
		if (word.Length == 0 || word[0].StartsWith("#"))
			return;
		Console.WriteLine("> " + string.Join(" ", word));
		try {
			switch (word[0]) {
			case "load":
				// A number is taken as a scene index and turned into its name, so "load 3" and
				// "load Level1" do the same; an index outside the list throws, and an unknown name
				// prints a message and loads nothing.
				Application.LoadLevel(int.TryParse(word[1], out int index) ? Player.scenes[index].name : word[1]);
				// The first frame ends with the old scene cleared, the new one built and its
				// scripts started; the second runs the new scene's first Update, so the next
				// command sees a scene that has been updated once.
				Player.Frame();
				Player.Frame();
				break;
			case "click":
				Button button = Named(word[1]).GetComponent<Button>();
				// The click is refused when the button's object or a parent is inactive, the
				// button is disabled, or it is not interactable; for example every button under
				// Buttons is refused while Buttons is hidden.
				if (button == null || !button.isActiveAndEnabled || !button.interactable)
					Console.WriteLine(word[1] + " can't be clicked");
				else {
					// The handler runs outside any frame, then one frame follows so Update and
					// coroutines react to it.
					button.onClick();
					Player.Frame();
				}
				break;
			case "key":
				// The key counts as pressed only during that one frame's Update calls.
				Player.Frame(Enum.Parse<KeyCode>(word[1]));
				break;
			case "wait":
				// Runs the smallest whole number of frames not below seconds times 30, for example
				// "wait 2" is 60 frames and "wait 0.5" is 15; with timeScale 0 the frames still
				// run but advance no time.
				for (int frame = 0; frame < float.Parse(word[1]) * 30; frame++)
					Player.Frame();
				break;
			case "drive":
				// Every wheel gets the same steering angle (first argument) and rpm (second), then
				// one frame lets the tire scripts read them.
				foreach (WheelCollider wheel in Named("Main").GetComponent<BusControlScript>().Wheels) {
					wheel.steerAngle = float.Parse(word[1]);
					wheel.rpm = float.Parse(word[2]);
				}
				Player.Frame();
				break;
			case "enter":
				// Calls OnTriggerEnter on each script of the named object, passing Main's Collider
				// as the argument, as if the bus drove into it.
				Named(word[1]).SendMessage("OnTriggerEnter", Named("Main").GetComponent<Collider>());
				Player.Frame();
				break;
			case "crash":
				// No argument is passed, so the receiving OnCollisionEnter takes no parameter.
				Named("Main").SendMessage("OnCollisionEnter");
				Player.Frame();
				break;
			case "show":
				GameObject shown = Named(word[1]);
				// Transform is not in the component list, so it is not printed; the cases are
				// tried in order, and Text, Button and Image come before Behaviour because they
				// are Behaviours too and would otherwise only print enabled or disabled.
				Console.WriteLine(shown.name + (shown.activeInHierarchy ? " active" : " inactive") + " at " + shown.transform.position
					+ " angles " + shown.transform.localEulerAngles + string.Concat(shown.GetComponents<Component>().Select(c => "; " + c.GetType().Name + c switch {
						Text text => " \"" + text.text + "\"" + (text.enabled ? "" : " disabled"),
						Button shownButton => shownButton.interactable ? " clickable" : " not clickable",
						Image image => " fill " + image.fillAmount,
						WheelCollider wheel => " brakeTorque " + wheel.brakeTorque,
						Behaviour behaviour => behaviour.enabled ? " enabled" : " disabled",
						_ => "" })));
				break;
			case "prefs":
				// Every stored key is printed in the dictionary's sorted order, one "key=value"
				// line each.
				foreach (var pref in PlayerPrefs.values)
					Console.WriteLine(pref.Key + "=" + pref.Value);
				break;
			default:
				Console.WriteLine("unknown command: " + word[0]);
				break;
			}
		} catch (Exception e) {
			// Scripts are invoked through reflection, so their exceptions arrive wrapped;
			// GetBaseException reports the innermost one's message.
			Console.WriteLine("can't: " + e.GetBaseException().Message);
		}
	}

	/// <summary>
	/// Every object is placed at height 0, and its activeInHierarchy also depends on the parent
	/// given here, so children of an inactive parent stay hidden.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true, float x = 0, float z = 0) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, 0, z);
		// Active state is set last, so an object can be created inactive.
		o.SetActive(active);
		return o;
	}

	static Button Btn (string name, GameObject parent, Action click) {
		Button button = Obj(name, parent).AddComponent<Button>();
		button.onClick = click;
		return button;
	}

	static GameObject Sound (string name) {
		GameObject o = Obj(name);
		// An AudioSource lets a script's audio.Play() print "(sound)" followed by the object's
		// name, which the tests count.
		o.AddComponent<AudioSource>();
		return o;
	}

	/// <summary>
	/// dynamic lets one helper fill BusTireRotation and Bus2TireRotation, which have the same field
	/// names; the wheels are taken in FL, FR, RL, RR order, and the suffix keeps the two sets' tire
	/// names apart, e.g. FR and FR4.
	/// </summary>
	static void Tires (dynamic tires, GameObject parent, string suffix, WheelCollider[] wheels) {
		tires.FLW = wheels[0];
		tires.FRW = wheels[1];
		tires.RLW = wheels[2];
		tires.RRW = wheels[3];
		tires.FL = Obj("FL" + suffix, parent);
		tires.FR = Obj("FR" + suffix, parent);
		tires.RL = Obj("RL" + suffix, parent);
		tires.RR = Obj("RR" + suffix, parent);
		tires.RotationFactor = 1f;
	}

	static void Menu () {
		Sound("MenuMusic").AddComponent<AudioScript>();
		// The camera starts 10 units behind the bus at the origin and orbits it at 30 degrees a
		// second.
		RotatingArround1 showroom = Obj("ShowroomCamera", null, true, 0, -10).AddComponent<RotatingArround1>();
		showroom.target = Obj("ShowroomBus");
		showroom.RotationSpeed = 30;
	}

	static void BusSelection () {
		BusSelectionSceneScript garage = Obj("Garage").AddComponent<BusSelectionSceneScript>();
		// The camera starts at x 0 in front of Bus1; the buses stand 30 units apart on x, at 0,
		// 30, 60 and 90.
		garage.MC = Obj("MC", null, true, 0, -10);
		garage.Bus1 = Obj("Bus1");
		garage.Bus2 = Obj("Bus2", null, true, 30);
		garage.Bus3 = Obj("Bus3", null, true, 60);
		garage.Bus4 = Obj("Bus4", null, true, 90);
		// Bus1 is left unlocked; the other three start locked at prices 1000, 2000 and 3000.
		garage.isBus2Locked = garage.isBus3Locked = garage.isBus4Locked = true;
		garage.Bus2Val = 1000;
		garage.Bus3Val = 2000;
		garage.Bus4Val = 3000;
		garage.Speed = 30;
		// All navigation buttons hang under Buttons, so hiding that one object makes every one of
		// them unclickable.
		garage.ButtonsParent = Obj("Buttons");
		garage.NextUI = Btn("Next", garage.ButtonsParent, garage.Next);
		garage.PrevUI = Btn("Previous", garage.ButtonsParent, garage.Previous);
		garage.Unlock = Btn("Unlock", garage.ButtonsParent, garage.UnlockBuy);
		garage.Select = Btn("Select", garage.ButtonsParent, garage.SelectBus);
		garage.Back = Btn("Back", garage.ButtonsParent, garage.Back_Button);
		garage.LSS_Button = Btn("Play", garage.ButtonsParent, garage.LSS).gameObject;
		garage.BuyCoinButton = Btn("BuyCoins", garage.ButtonsParent, garage.BuyCoins).gameObject;
		// The dialog starts hidden; its OK button is its child, so it can only be clicked while
		// the dialog shows.
		garage.NoCashDialog = Obj("NoCashDialog", null, false);
		Btn("OK", garage.NoCashDialog, garage.NoCash_OK);
		garage.PlayerCashText = Obj("PlayerCashText").AddComponent<Text>();
		garage.CurrBusVal = Obj("CurrBusVal").AddComponent<Text>();
		garage.ValBG = Obj("ValBG");
		garage.Selected = Obj("Selected");
		garage.Locked = Obj("Locked");
		garage.SelectSound = Sound("SelectSound");
		garage.NextSound = Sound("NextSound");
		garage.PrevSound = Sound("PrevSound");
		garage.BuySound = Sound("BuySound");
		garage.BuyFailSound = Sound("BuyFailSound");
		garage.BackSound = Sound("BackSound");
		garage.PlaySound = Sound("PlaySound");
	}

	static void Level1 () {
		GameObject main = Obj("Main");
		main.tag = "Bus";
		// This Collider is the one passed to triggers by "enter"; the Bus tag goes with it.
		main.AddComponent<Collider>();
		BusControlScript bus = main.AddComponent<BusControlScript>();
		// The four WheelColliders are children of Main in FL, FR, RL, RR order, the order Tires
		// expects.
		bus.Wheels = new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" }.Select(name => Obj(name, main).AddComponent<WheelCollider>()).ToArray();
		bus.HandBrakeTorque = 5000;
		BusSelectScript buses = main.AddComponent<BusSelectScript>();
		// All four bus bodies start hidden under Main.
		buses.Bus1 = Obj("Bus1", main, false);
		buses.Bus2 = Obj("Bus2", main, false);
		buses.Bus3 = Obj("Bus3", main, false);
		buses.Bus4 = Obj("Bus4", main, false);
		buses.OriginalTires = Obj("OriginalTires", main);
		// Bus4Tires is a child of Bus4, so it is only active while Bus4 is shown.
		buses.Bus4Tires = Obj("Bus4Tires", buses.Bus4);
		// Both tire sets read the same four WheelColliders.
		Tires(buses.OriginalTires.AddComponent<BusTireRotation>(), buses.OriginalTires, "", bus.Wheels);
		Tires(buses.Bus4Tires.AddComponent<Bus2TireRotation>(), buses.Bus4Tires, "4", bus.Wheels);

		GameObject mc = Obj("MC");
		// CabinView starts hidden, so only view 0 is shown at first.
		mc.AddComponent<CameraSwitchScript>().Views = new[] { Obj("BackView", mc), Obj("CabinView", mc, false) };
		BusCamSwitch camSwitch = Obj("BusCamSwitch").AddComponent<BusCamSwitch>();
		camSwitch.MC = mc;
		GameObject mapCam = Obj("MapCam");
		ShowMapScript map = mapCam.AddComponent<ShowMapScript>();
		map.BusStopMarker = Obj("BusStopMarker", mapCam);
		map.DestinationMarker = Obj("DestinationMarker", mapCam, false);

		UIScript ui = Obj("UIScript").AddComponent<UIScript>();
		ui.LevelReward = 1000;
		ui.GP_Controls = Obj("GP_Controls");
		ui.PausePanel = Obj("PausePanel", null, false);
		ui.LevelCompletePanel = Obj("LevelCompletePanel", null, false);
		// The crash panel is the one BusControlScript shows on a collision.
		bus.CrashFailPanel = Obj("CrashFailPanel", null, false);
		CrashFailScript crashFail = bus.CrashFailPanel.AddComponent<CrashFailScript>();
		crashFail.GP_Controls = ui.GP_Controls;
		Btn("Pause", ui.GP_Controls, ui.PauseClick);
		Btn("CamSwitch", ui.GP_Controls, camSwitch.CamSwitch);
		Btn("Resume", ui.PausePanel, ui.PauseClick);
		// Quit and Continue are wired to the same MainMenu handler as the crash panel's MainMenu
		// button.
		Btn("Quit", ui.PausePanel, crashFail.MainMenu);
		Btn("Continue", ui.LevelCompletePanel, crashFail.MainMenu);
		Btn("Restart", bus.CrashFailPanel, crashFail.Restart);
		Btn("MainMenu", bus.CrashFailPanel, crashFail.MainMenu);

		// One parking sign, with its P and its progress circle, is shared by the bus stop and the
		// destination; the circle starts empty.
		GameObject sign = Obj("P_Gui", null, false);
		Image parkingP = Obj("ParkingP", sign).AddComponent<Image>();
		Image circle = Obj("PakingCircle", sign).AddComponent<Image>();
		circle.fillAmount = 0;
		BusStopScript stop = Obj("BusStop", null, true, 0, 50).AddComponent<BusStopScript>();
		stop.Main = main;
		stop.P_Gui = sign;
		stop.ParkingP = parkingP;
		stop.PakingCircle = circle;
		stop.MapCam = mapCam;
		// The passenger stands 3 units beside the stop and, once its mover is enabled, walks at 1
		// unit a second via (2,0,51) to (1,0,50), about 2.83 units in all.
		stop.Passenger1 = Obj("Passenger", null, true, 3, 50);
		splineMove walk = stop.Passenger1.AddComponent<splineMove>();
		walk.enabled = false;
		walk.speed = 1;
		walk.waypoints = new[] { new Vector3(2, 0, 51), new Vector3(1, 0, 50) };
		DestinationScript destination = Obj("Destination", null, true, 0, 300).AddComponent<DestinationScript>();
		destination.UIScriptObj = ui.gameObject;
		destination.P_Gui = sign;
		destination.ParkingP = parkingP;
		destination.PakingCircle = circle;
		destination.Bus_LadyExit = Obj("LadyExit", null, false, 2, 300);
		// These two sounds are created only by name and held in no field here.
		Sound("CrashFailSound");
		Sound("ThankYou");
	}
}
