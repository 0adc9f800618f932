/*
 * Each test gets a new instance whose constructor clears the saved values, resets time, captures
 * console output and loads the Menu scene, then drives the game with host command lines and checks
 * objects by name and the printed lines. Tests run one at a time because the player loop, saved
 * values, time scale and console are static and shared. Timings are given in seconds of play at 30
 * frames a second, so each wait is a whole number of frames.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, then the rules they rest on, each through the example's scenes and its host.
public class JobTests {

	/// <summary>
	/// Collects everything the host, scripts and stubs print during one test, for Printed and
	/// Contains checks.
	/// </summary>
	StringWriter output = new StringWriter();

	public JobTests () {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Console.SetOut(output);
		Host.Start();
	}

	static void Run (params string[] lines) { foreach (string line in lines) Host.Run(line); }
	static bool Active (string name) => Host.Named(name).activeInHierarchy;
	static Button Button (string name) => Host.Named(name).GetComponent<Button>();
	static Transform At (string name) => Host.Named(name).transform;
	/// <summary>
	/// Counts occurrences of the text that end a line; Regex.Escape is needed because lines like
	/// "(sound) X" contain brackets, and \r? accepts both newline styles.
	/// </summary>
	int Printed (string line) => Regex.Matches(output.ToString(), Regex.Escape(line) + "\r?\n").Count;

	[Fact]
	public void Garage_BrowsesToALockedBusAndSelectsOne () {
		Run("load BusSelection");
		Assert.False(Active("Play"));
		Run("click Next");
		// While the camera travels, all four navigation buttons are locked.
		Assert.All(new[] { "Next", "Previous", "Unlock", "Select" }, name => Assert.False(Button(name).interactable));
		// The camera moves 30 units at speed 30, so it needs 1 s; 1.2 s leaves margin.
		Run("wait 1.2");
		Assert.Equal(30, At("MC").position.x);
		Assert.True(Active("Locked"));
		Assert.Equal("1000", Host.Named("CurrBusVal").GetComponent<Text>().text);
		Assert.True(Button("Unlock").interactable);
		Assert.False(Button("Select").interactable);
		Run("click Previous", "wait 1.2", "click Select");
		Assert.True(Active("Selected"));
		Assert.False(Button("Select").interactable);
		// The saved selection numbers buses from 1, so Bus1 is saved as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedBus"));
		Assert.True(Active("Play"));
	}

	[Fact]
	public void Garage_TellsUnlockedFromSelectedAndStopsAtBothEnds () {
		// Set before loading so the garage's first frames read them.
		PlayerPrefs.SetInt("Bus3_Unlocked", 1);
		PlayerPrefs.SetInt("SelectedBus", 4);
		Run("load BusSelection", "click Previous");
		// Previous at the first bus leaves the camera at x 0.
		Assert.Equal(0, At("MC").position.x);
		Assert.True(Button("Next").interactable);
		// Two steps reach Bus3, which is unlocked but not selected.
		Run("click Next", "wait 1.2", "click Next", "wait 1.2");
		Assert.False(Active("Locked"));
		Assert.False(Active("Selected"));
		Assert.True(Button("Select").interactable);
		Assert.False(Button("Unlock").interactable);
		Run("click Next", "wait 1.2");
		Assert.True(Active("Selected"));
		Assert.False(Button("Select").interactable);
		Run("click Next", "wait 1.2");
		// Next at the last bus keeps the camera at x 90.
		Assert.Equal(90, At("MC").position.x);
	}

	[Fact]
	public void Unlock_TooLittleCashTakesNothingAndShowsTheDialog () {
		// One short of Bus2's price of 1000.
		PlayerPrefs.SetInt("PlayerCash", 999);
		Run("load BusSelection", "click Next", "wait 1.2", "click Unlock");
		Assert.True(Active("NoCashDialog"));
		Assert.False(Active("Buttons"));
		Assert.Equal(999, PlayerPrefs.GetInt("PlayerCash"));
		Assert.Equal(0, PlayerPrefs.GetInt("Bus2_Unlocked"));
		Run("click OK");
		Assert.False(Active("NoCashDialog"));
		Assert.True(Active("Buttons"));
	}

	[Fact]
	public void Unlock_EnoughCashTakesThePriceAndKeepsTheBusUnlocked () {
		PlayerPrefs.SetInt("PlayerCash", 1500);
		Run("load BusSelection", "click Next", "wait 1.2", "click Unlock");
		// 1500 minus Bus2's 1000 leaves 500.
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerCash"));
		Assert.False(Active("Locked"));
		Assert.True(Button("Select").interactable);
		// Reloading the scene shows the unlock and the cash were kept in the saved values.
		Run("load BusSelection", "click Next", "wait 1.2");
		Assert.False(Active("Locked"));
		Assert.Equal("500", Host.Named("PlayerCashText").GetComponent<Text>().text);
	}

	[Fact]
	public void BuyCoins_UnpaidChangesNothingAndAPurchaseAddsCashForGood () {
		Run("load BusSelection", "click BuyCoins");
		Assert.Contains("was not bought", output.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerCash"));
		Assert.True(Active("BuyCoins"));
		// The billing stub never answers, so the test delivers the success callback itself.
		Host.Named("Garage").GetComponent<BusSelectionSceneScript>().PurchaseSuccessful("coins");
		Assert.Equal(20000, PlayerPrefs.GetInt("PlayerCash"));
		Assert.Equal(1, Printed("(ads) all ads removed"));
		Assert.False(Active("BuyCoins"));
		Run("load BusSelection", "wait 0.1");
		Assert.False(Active("BuyCoins"));
		Assert.Equal("20000", Host.Named("PlayerCashText").GetComponent<Text>().text);
	}

	[Fact]
	public void Leave_BackAndEscapeLoadTheMenuAndPlayLoadsLSSAfterHalfASecond () {
		// At 0.4 s the scene has not changed yet; after 0.2 s more, past the half-second delay,
		// Menu is loaded.
		Run("load BusSelection", "click Back", "wait 0.4");
		Assert.Equal("BusSelection", Application.loadedLevelName);
		Assert.Equal(1, Printed("(sound) BackSound"));
		Run("wait 0.2");
		Assert.Equal(0, Application.loadedLevel);
		// Escape needs no wait: the load happens at the end of the key's own frame.
		Run("load BusSelection", "key Escape");
		Assert.Equal(0, Application.loadedLevel);
		PlayerPrefs.SetInt("SelectedBus", 2);
		Run("load BusSelection", "click Play", "wait 0.4");
		Assert.Equal("BusSelection", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("LSS", Application.loadedLevelName);
	}

	[Fact]
	public void Level_ShowsTheSelectedBusAndHidesTheOriginalTiresForBus4 () {
		PlayerPrefs.SetInt("SelectedBus", 4);
		Run("load Level1");
		Assert.True(Active("Bus4"));
		Assert.False(Active("Bus1"));
		Assert.False(Active("OriginalTires"));
		// Each Level1 load destroys the banners once.
		Assert.Equal(1, Printed("(ads) banners destroyed"));
		PlayerPrefs.SetInt("SelectedBus", 2);
		Run("load Level1");
		Assert.True(Active("Bus2"));
		Assert.True(Active("OriginalTires"));
	}

	[Fact]
	public void Pause_EscapeStopsTimeAndEscapeOrResumeGoesOn () {
		Run("load Level1", "enter BusStop", "key Escape");
		Assert.True(Active("PausePanel"));
		Assert.False(Active("GP_Controls"));
		// With time stopped, 3 s of frames pass without the stop's timer running, so the passenger
		// never starts walking.
		Run("wait 3");
		Assert.False(Host.Named("Passenger").GetComponent<SWS.splineMove>().enabled);
		Run("key Escape");
		Assert.False(Active("PausePanel"));
		Assert.True(Active("GP_Controls"));
		Assert.Equal(1, Time.timeScale);
		Run("key Escape", "click Resume");
		Assert.False(Active("PausePanel"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BusStop_HoldsTheBrakeWhileParkingThenThePassengerBoards () {
		Run("load Level1", "enter BusStop");
		WheelCollider wheel = Host.Named("WheelFL").GetComponent<WheelCollider>();
		Assert.True(Active("P_Gui"));
		// 5000 is the HandBrakeTorque set on the bus in the host's scene.
		Assert.Equal(5000, wheel.brakeTorque);
		Run("wait 2.1");
		Assert.True(Host.Named("Passenger").GetComponent<SWS.splineMove>().enabled);
		Assert.Equal(5000, wheel.brakeTorque);
		Run("wait 1.5");
		Assert.False(Active("P_Gui"));
		Assert.Equal(0, wheel.brakeTorque);
		Assert.True(Active("BusStopMarker"));
		// The walk of about 2.83 s has ended by now, so the passenger has boarded and the map
		// shows the destination instead.
		Run("wait 2.5");
		Assert.False(Active("Passenger"));
		Assert.False(Active("BusStopMarker"));
		Assert.True(Active("DestinationMarker"));
	}

	[Fact]
	public void Destination_LadyGetsOffThenTheLevelCompletesWithItsReward () {
		PlayerPrefs.SetInt("PlayerCash", 200);
		Run("load Level1", "enter Destination", "wait 2.1");
		Assert.Equal(5000, Host.Named("WheelRR").GetComponent<WheelCollider>().brakeTorque);
		Assert.True(Active("LadyExit"));
		Assert.Equal(1, Printed("(sound) ThankYou"));
		Assert.False(Active("LevelCompletePanel"));
		Run("wait 2");
		Assert.True(Active("LevelCompletePanel"));
		Assert.False(Active("GP_Controls"));
		// 200 saved before the level plus the reward of 1000.
		Assert.Equal(1200, PlayerPrefs.GetInt("PlayerCash"));
		Run("click Continue");
		Assert.Equal(0, Application.loadedLevel);
		// Leaving through Continue also restores the time scale.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Crash_ShowsTheCrashFailScreenThatRestartsOrLeaves () {
		Run("load Level1", "crash");
		Assert.True(Active("CrashFailPanel"));
		Assert.False(Active("GP_Controls"));
		Assert.Equal(1, Printed("(sound) CrashFailSound"));
		Run("click Restart");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(Active("CrashFailPanel"));
		Run("crash", "click MainMenu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Crash_TheAdsCounterPicksTheFiveInterstitialsInTurn () {
		Run("load Level1");
		foreach (string tag in new[] { "AppLovinTag", "GamePlay", "GamePlay1", "GamePlay2", "GamePlay3", "AppLovinTag" }) {
			// Output is cleared each round so exactly one interstitial line is expected per crash
			// and restart.
			output.GetStringBuilder().Clear();
			Run("crash", "click Restart");
			Assert.Equal(1, Printed("(ads) interstitial " + tag));
			Assert.Single(Regex.Matches(output.ToString(), "interstitial "));
		}
		// Six crashes leave the counter at 6; the sixth tag repeats the first, so tags cycle every
		// five.
		Assert.Equal(6, PlayerPrefs.GetInt("Ads"));
	}

	[Fact]
	public void Wheels_SteerAndSpinOnBothTireSets () {
		PlayerPrefs.SetInt("SelectedBus", 1);
		Run("load Level1", "drive 20 10", "wait 1");
		Assert.Equal(10, At("FL").localEulerAngles.y, 0.01);
		Assert.Equal(298, At("FL").localEulerAngles.x, 0.01);
		Assert.Equal(298, At("RR").localEulerAngles.x, 0.01);
		PlayerPrefs.SetInt("SelectedBus", 4);
		Run("load Level1", "drive 20 10", "wait 1");
		Assert.Equal(10, At("FR4").localEulerAngles.y, 0.01);
		// 62 and 298 add up to 360, so the Bus4 tires turn by the same amount in the opposite
		// direction.
		Assert.Equal(62, At("FR4").localEulerAngles.x, 0.01);
	}

	[Fact]
	public void Camera_EachPressShowsTheNextView () {
		Run("load Level1", "click CamSwitch");
		Assert.True(Active("CabinView"));
		Assert.False(Active("BackView"));
		Run("click CamSwitch");
		Assert.True(Active("BackView"));
		Assert.False(Active("CabinView"));
	}

	[Fact]
	public void Showroom_CameraOrbitsItsTargetAtRotationSpeed () {
		Run("wait 1");
		// Menu is already loaded by the constructor; 30 frames at 30 degrees a second give 30
		// degrees, moving the camera from (0,0,-10) to (-10·sin 30°, 0, -10·cos 30°) = (-5, 0,
		// -8.66).
		Assert.Equal(30, At("ShowroomCamera").localEulerAngles.y, 0.01);
		Assert.Equal(-5, At("ShowroomCamera").position.x, 0.01);
		Assert.Equal(-8.66, At("ShowroomCamera").position.z, 0.01);
	}

	[Fact]
	public void MenuMusic_PlaysOnceThroughTheGarageIsGoneInALevelAndPlaysAgain () {
		// Starting from a level ensures the next Menu load creates the music afresh before
		// counting.
		Run("load Level1", "wait 0.1");
		output.GetStringBuilder().Clear();
		Run("load Menu", "load BusSelection", "load Menu", "load LSS");
		// Moving through Menu, garage, Menu and LSS plays the music once and keeps one copy of it.
		Assert.Equal(1, Printed("(sound) MenuMusic"));
		Assert.Single(Player.objects, o => o.name == "MenuMusic");
		Run("load Level1", "wait 0.1");
		Assert.DoesNotContain(Player.objects, o => o.name == "MenuMusic");
		Run("load Menu");
		// After a level removes it, the next Menu plays it again, the second count since the
		// clear.
		Assert.Equal(2, Printed("(sound) MenuMusic"));
	}
}
