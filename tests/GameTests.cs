/*
 * Tests that drive the game through the engine's scenes, frames and messages, then check labels,
 * StaticData and the saved PlayerPrefs. StaticData, Time.timeScale and the engine's object list
 * are static and shared by every test. For that reason the tests run one at a time, and the
 * constructor resets this state and loads the menu before each test. The helpers send a message or
 * move a car and then run frames, as the engine would between inputs.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new save with the example's scenes registered and the menu loaded.
/// </summary>
public class GameTests
{
	public GameTests() {
		PlayerPrefs.DeleteAll();
		// loaded is private and static, so it is reset through reflection. The field name must
		// match the one StaticData declares.
		typeof(StaticData).GetField("loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		StaticData.ActualLevel = 0;
		StaticData.ActualCarID = 0;
		Time.timeScale = 1;
		Program.Register();
		Application.LoadLevel("Menu");
	}

	static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	static string Label(string name) { return Find<Text>(name).text; }

	/// <summary>
	/// The message goes straight to the object without Main's pressable check. A zero-second frame
	/// follows so Start, Update and any pending scene load take effect.
	/// </summary>
	static void Press(string name, string method, object value = null) {
		GameObject.Find(name).SendMessage(method, value);
		Application.Frame(0);
	}

	/// <summary>
	/// Ten frames of 0.1 s per second: Wait(25) runs 250 frames of scaled game time.
	/// </summary>
	static void Wait(int seconds) {
		for (int i = 0 ; i < seconds * 10 ; ++i)
			Application.Frame(0.1f);
	}

	/// <summary>
	/// Moves car 1 along the z axis, where the example's finishes lie, and runs a frame.
	/// </summary>
	static void Drive(float z) {
		GameObject.Find("Car1").transform.position = new Vector3(0, 0, z);
		Application.Frame(0);
	}

	/// <summary>
	/// One frame runs GameController.Start, which places the car and starts the mission's limits.
	/// </summary>
	static void Play(int level, int car = 1) {
		StaticData.ActualLevel = level;
		StaticData.ActualCarID = car;
		Application.LoadLevel("Game");
		Application.Frame(0);
	}

	[Fact]
	public void BootSpawnsTheWorldOnceAndOpensTheMenu() {
		Application.LoadLevel("Boot");
		Application.Frame(0);
		// After one frame the Loader is expected to be gone and the menu to be loaded. The
		// expected World(Clone) must survive a later scene load.
		Assert.Null(GameObject.Find("Loader"));
		Assert.NotNull(GameObject.Find("Menu"));
		Application.LoadLevel("Game");
		Assert.NotNull(GameObject.Find("World(Clone)"));
	}

	[Fact]
	public void ProgressStartsWithCarOneSavesLoadsAndResets() {
		Assert.Equal(new[] { true, false, false, false, false }, StaticData.CarsData.Select(c => c.bought));
		// From a new save, AddGold is expected to leave exactly 10000 gold, which is what the load
		// below must restore.
		Press("Menu", "AddGold");
		StaticData.LastLevel = 4;
		StaticData.first_time = false;
		StaticData.CarsData[2].bought = true;
		StaticData.CarsData[2].power_level = 3;
		StaticData.Save();
		StaticData.gold = 0;
		StaticData.LastLevel = 1;
		StaticData.first_time = true;
		StaticData.Load();
		Assert.Equal(10000, StaticData.gold);
		Assert.Equal(4, StaticData.LastLevel);
		Assert.False(StaticData.first_time);
		// Each car is saved as four fields joined by bars. The power_level of 3 set on car 3 shows
		// up in its third field.
		Assert.Equal("True|0|0|0,False|0|0|0,True|0|3|0,False|0|0|0,False|0|0|0", string.Join(",", StaticData.CarsData.Select(c => c.ToString())));
		Assert.Same(StaticData.CarsUpgrades[2], StaticData.CarsData[2].upgrades);
		Press("Menu", "ClearData");
		Assert.False(PlayerPrefs.HasKey("cars data"));
	}

	[Fact]
	public void LevelsUnlockUpToLastLevelAndFreeRideTakesLevelZeroWithCarOne() {
		// With LastLevel 3, exactly the first three buttons unlock, and levels[3], which is
		// SetLevel4, keeps its lock.
		StaticData.LastLevel = 3;
		Press("Menu", "CheckLevels");
		LevelButton[] levels = Find<MenuController>("Menu").levels;
		Assert.Equal(3, levels.Count(l => l.button.interactable && !l.lock_image.activeSelf));
		Assert.True(levels[3].lock_image.activeSelf);
		Press("Menu", "SetLevel", 3);
		Assert.Equal(3, StaticData.ActualLevel);
		Press("Menu", "StartFreeRide");
		Assert.Equal(0, StaticData.ActualLevel);
		Assert.True(GameObject.Find("Car1").activeSelf);
	}

	[Fact]
	public void GarageBrowsesCarsOneToFiveBuysWithEnoughGoldAndTakesOnlyBoughtCars() {
		Shop shop = Find<Shop>("Shop");
		Press("Shop", "Activate");
		Assert.False(shop.prevCar.interactable);
		// Four NextCar presses move from car 1 to car 5. There the next button locks and no price
		// is shown, and even gold of int.MaxValue - 1 does not buy it.
		for (int i = 0 ; i < 4 ; ++i)
			Press("Shop", "NextCar");
		Assert.False(shop.nextCar.interactable);
		Assert.False(shop.price_field.activeSelf);
		StaticData.gold = int.MaxValue - 1;
		Press("Shop", "Buy");
		Assert.False(StaticData.CarsData[4].bought);
		// Three PrevCar presses return to car 2. Its price is 5000: 4999 gold buys nothing, and
		// 5000 buys it and leaves 0.
		for (int i = 0 ; i < 3 ; ++i)
			Press("Shop", "PrevCar");
		Assert.True(shop.price_field.activeSelf);
		Assert.False(shop.go_button.enabled);
		StaticData.gold = 4999;
		Press("Shop", "Buy");
		Assert.Equal(4999, StaticData.gold);
		StaticData.gold = 5000;
		Press("Shop", "Buy");
		Assert.Equal(0, StaticData.gold);
		Assert.True(StaticData.CarsData[1].bought);
		Assert.True(shop.go_button.enabled);
		Press("Shop", "SetCar");
		Assert.True(GameObject.Find("Car2").activeSelf);
	}

	[Fact]
	public void UpgradesChargeTheNextLevelsPriceUntilMaxedOut() {
		Shop shop = Find<Shop>("Shop");
		Press("Shop", "Activate");
		// Main would flip the toggle from on to off before the press, so the test sets it off by
		// hand.
		shop.upgrade_toggle.isOn = false;
		Press("Shop", "UpgradeScreenSwap");
		Assert.True(shop.upgrade_HUDs.activeSelf && !shop.garage_parent.activeSelf);
		// With 1499 gold, five presses buy four speed levels for 1000 in total. The fifth press
		// fails because the next price, 500, is more than the 499 left.
		StaticData.gold = 1499;
		for (int i = 0 ; i < 5 ; ++i)
			Press("Shop", "UpgradeSpeed");
		Assert.Equal(4, StaticData.CarsData[0].speed_level);
		Assert.Equal(499, StaticData.gold);
		Assert.Equal("80", shop.speed_label.text);
		Assert.Equal("500", Label("SpeedPrice"));
		StaticData.gold = 500;
		Press("Shop", "UpgradeSpeed");
		Assert.Equal(0, StaticData.gold);
		Assert.Equal("Maxed Out", Label("SpeedGain"));
		Assert.False(shop.speed_HUD.buy_button.interactable);
	}

	[Fact]
	public void MissionPutsTheChosenCarAtTheStartWithItsUpgrades() {
		StaticData.CarsData[1].speed_level = 1;
		StaticData.CarsData[1].power_level = 2;
		StaticData.CarsData[1].offroad_level = 3;
		StaticData.ActualLevel = 4;
		StaticData.ActualCarID = 2;
		Application.LoadLevel("Game");
		// The start is moved after the scene is built but before the first frame, because Start
		// reads it in that frame. The car then ends at z 3.
		GameObject.Find("Start4").transform.position = new Vector3(1, 2, 3);
		Application.Frame(0);
		Transform car = GameObject.Find("Car2").transform;
		RCCCarControllerV2 controller = car.GetComponent<RCCCarControllerV2>();
		Assert.Equal(3, car.position.z);
		Assert.Equal(new[] { 3600f, 220f, 9100f, 1000f, 25f }, new[] { controller.engine, controller.max_speed, controller.offroad_force, controller.mass, controller.down_force }.Select(v => (float)System.Math.Round(v)));
		Assert.Same(car, Find<RCCCarCamera>("Camera").playerCar);
		Assert.False(GameObject.Find("Car1").activeSelf);
	}

	[Fact]
	public void TimeLimitCountsDownAndLosesAtZero() {
		// Level 8 allows 90 s, shown as "1 : 30". After 25 s it shows "1 : 05", and 65 s more
		// reach zero and the loss.
		Play(8);
		Assert.Equal("1 : 30", Label("Condition"));
		Wait(25);
		Assert.Equal("1 : 05", Label("Condition"));
		Wait(65);
		Assert.Equal("0 : 00", Label("Condition"));
		Assert.Equal("lose", Find<Image>("WinScreen").sprite.name);
	}

	[Fact]
	public void HitLimitLosesAtTheMaxthHitAndNothingChangesTheResult() {
		// Level 9 allows 3 hits. Two hits show "2 / 3", the third loses, and reaching the finish
		// at z 900 afterwards pays nothing.
		Play(9);
		Press("Car1", "OnCollisionEnter");
		Press("Car1", "OnCollisionEnter");
		Assert.Equal("2 / 3", Label("Condition"));
		Assert.False(GameObject.Find("WinScreen").activeSelf);
		Press("Car1", "OnCollisionEnter");
		Assert.Equal("lose", Find<Image>("WinScreen").sprite.name);
		Drive(900);
		Assert.Equal(0, StaticData.gold);
	}

	[Fact]
	public void WinAddsTheRewardOnceSavesAndOpensTheNextLevelOnlyFromLastLevel() {
		// LastLevel is 9, so winning level 8 pays 800 but opens nothing. The extra frame and the
		// 90 s wait check that the win is paid and shown only once.
		StaticData.LastLevel = 9;
		Play(8);
		Drive(797);
		Application.Frame(0);
		Assert.Equal(800, StaticData.gold);
		Assert.Equal(9, StaticData.LastLevel);
		Assert.Equal("YOUR BONUS: 800", Label("Bonus"));
		Wait(90);
		Assert.Equal("win", Find<Image>("WinScreen").sprite.name);
		Press("GameController", "Menu");
		Assert.NotNull(GameObject.Find("SetLevel1"));
		// Winning level 9, the newest, raises LastLevel to 10 and saves 800 + 900 = 1700 gold.
		// Level 10 is the last mission, so winning it opens nothing more.
		Play(9);
		Drive(900);
		Assert.Equal(10, StaticData.LastLevel);
		Assert.Equal(1700, PlayerPrefs.GetInt("gold"));
		Play(10);
		Drive(1000);
		Assert.Equal(10, StaticData.LastLevel);
	}

	[Fact]
	public void BriefingRunsTheIntroIntoLevelOneOnceThenClosesAfterItsLastLine() {
		// On a new save the briefing starts with the intro. Five clicks reach level 2's first line
		// and clear the "first time" key.
		Play(2);
		Assert.Equal("Welcome to the army, Son!", Label("Briefing"));
		for (int i = 0 ; i < 5 ; ++i)
			Press("Briefing", "Click");
		Assert.Equal("Hurry up! First task.", Label("Briefing"));
		Assert.Equal(0, PlayerPrefs.GetInt("first time"));
		Play(2);
		Assert.StartsWith("So soon!", Label("Briefing"));
		Press("Briefing", "Click");
		Assert.False(GameObject.Find("Briefing").activeSelf);
	}

	[Fact]
	public void MapPausesTheGameAndHoldsTheCountdown() {
		// Opening the map stops game time, so the countdown stays at "1 : 30" through 5 s. After
		// closing, one second brings it to "1 : 29".
		Play(8);
		Press("Map", "ActivateMap", true);
		Wait(5);
		Assert.True(GameObject.Find("MapLayer").activeSelf);
		Assert.Equal("1 : 30", Label("Condition"));
		Press("Map", "ActivateMap", false);
		Wait(1);
		Assert.False(GameObject.Find("MapCamera").activeSelf);
		Assert.Equal("1 : 29", Label("Condition"));
	}

	/// <summary>
	/// A rig scene as the editor would set one: Tester on cars 1 and 2, and a MarkRotate.
	/// </summary>
	static Tester Rig() {
		// A scene built by hand, registered under "Rig", with Tester set to use car 2 and a single
		// mission that starts at (5, 0, 5).
		Application.scenes["Rig"] = () => {
			Tester tester = new GameObject("Tester").AddComponent<Tester>();
			tester.CAR = 2;
			tester.Vehicles = new[] { "Car1", "Car2" }.Select(n => new GameObject(n).AddComponent<CarScript>()).ToArray();
			foreach (CarScript car in tester.Vehicles) {
				car.gameObject.AddComponent<RCCCarControllerV2>();
				car.gameObject.SetActive(false);
			}
			tester.missions = new[] { new GameObject("Mission0").AddComponent<MissionData>() };
			tester.missions[0].start = new GameObject("Start").transform;
			tester.missions[0].start.position = new Vector3(5, 0, 5);
			tester.missions[0].waypoints = new[] { tester.missions[0].start, tester.transform };
			tester.rcc_camera = new GameObject("Camera").AddComponent<RCCCarCamera>();
			tester.DR_Knob = new GameObject("Knob").AddComponent<RectTransform>();
			tester.gas_pedal = new GameObject("Gas");
			tester.brake_pedal = new GameObject("Brake");
			new GameObject("Mark").AddComponent<MarkRotate>().freez_rotation = new Vector3(90, 0, 0);
		};
		Application.LoadLevel("Rig");
		Application.Frame(0);
		return Find<Tester>("Tester");
	}

	[Fact]
	public void TesterPutsItsCarAtMissionZeroAndSwapsDriveAndReverse() {
		Tester tester = Rig();
		Transform car = GameObject.Find("Car2").transform;
		Assert.Equal(5, car.position.x);
		Assert.Same(car, tester.rcc_camera.playerCar);
		Assert.True(car.GetComponent<RCCCarControllerV2>().mobileController);
		Assert.False(GameObject.Find("Car1").activeSelf);
		// Each swap flips the knob between y -30 and 30, and shows either the brake pedal or the
		// gas pedal.
		tester.D_R_Swap();
		Assert.Equal(-30, tester.DR_Knob.anchoredPosition.y);
		Assert.True(tester.brake_pedal.activeSelf && !tester.gas_pedal.activeSelf);
		tester.D_R_Swap();
		Assert.Equal(30, tester.DR_Knob.anchoredPosition.y);
		Assert.True(tester.gas_pedal.activeSelf && !tester.brake_pedal.activeSelf);
	}

	[Fact]
	public void MarkRotateHoldsItsWorldRotation() {
		Rig();
		Transform mark = GameObject.Find("Mark").transform;
		// The rotation is disturbed, then one frame must bring x back to the freez_rotation value
		// of 90.
		mark.eulerAngles = new Vector3(1, 2, 3);
		Application.Frame(0.1f);
		Assert.Equal(90, mark.eulerAngles.x);
	}
}
