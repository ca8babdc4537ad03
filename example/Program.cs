// The engine's part, which Unity plays in the game: builds each scene's objects and sets their fields
// as the editor would, then passes input on as the engine's UI, physics and clock would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// SetActive calls Wake, which does nothing while a scene is being built. Objects made here
	/// during a build are woken together once the builder returns.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The object's active state is set before the component is attached. A component on an object
	/// made with active false gets no Awake, Start or Update until it and its parents are active.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// The text starts empty, so Main's screen listing skips the label until something writes to
	/// it.
	/// </summary>
	static Text Label(string name, Transform parent) {
		Text label = Add<Text>(name, parent);
		label.text = string.Empty;
		return label;
	}

	/// <summary>
	/// The sprite carries only a name, and that name is what Main prints in brackets, for example
	/// "Lock3 [lock]".
	/// </summary>
	static Image Picture(string name, Transform parent, string sprite, bool active = true) {
		Image image = Add<Image>(name, parent, active);
		image.sprite = new Sprite() { name = sprite };
		return image;
	}

	/// <summary>
	/// Registers the builders of the scenes "Boot", "Menu" and "Game".
	/// </summary>
	public static void Register() {
		// Boot holds only a Loader, whose World field is set to a root object named World. The
		// lambda is an Action, so the value of the assignment is discarded.
		Application.scenes["Boot"] = () => Add<Loader>("Loader").World = Make("World");
		Application.scenes["Menu"] = Menu;
		Application.scenes["Game"] = Game;
	}

	/// <summary>
	/// Every object gets a name because Main and the tests find objects by name. A press such as
	/// "Menu SetLevel 3" looks up "SetLevel3" to check its button before it sends SetLevel(3) to
	/// Menu.
	/// </summary>
	static void Menu() {
		MenuController menu = Add<MenuController>("Menu");
		// Range(1, 10) yields 1 to 10, so levels[0] is SetLevel1. Every button starts unpressable
		// with its lock shown.
		menu.levels = Enumerable.Range(1, 10).Select(i => {
			LevelButton level = Add<LevelButton>("SetLevel" + i);
			level.button = level.gameObject.AddComponent<Button>();
			level.button.interactable = false;
			level.lock_image = Picture("Lock" + i, level.transform, "lock").gameObject;
			return level;
		}).ToArray();

		// The Shop starts inactive, so its children are inactive in the hierarchy too. Presses on
		// them are refused by Main until the Shop is activated.
		Shop shop = Add<Shop>("Shop", null, false);
		Transform t = shop.transform;
		shop.gold_label = Label("Gold", t);
		shop.models_parent = Make("Models", t, false);
		// Of the five model pictures only Model1 is active (i == 1), and their parent Models
		// starts inactive.
		shop.carModels = Enumerable.Range(1, 5).Select(i => Picture("Model" + i, shop.models_parent.transform, "car" + i, i == 1).gameObject).ToArray();
		shop.prevCar = Add<Button>("PrevCar", t);
		shop.prevCar.interactable = false;
		shop.nextCar = Add<Button>("NextCar", t);
		shop.go_button = Add<Button>("SetCar", t);
		// The toggle starts on. Main flips isOn before sending the press, so the first
		// UpgradeScreenSwap press reaches the Shop with isOn false.
		shop.upgrade_toggle = Add<Toggle>("UpgradeScreenSwap", t);
		shop.upgrade_toggle.isOn = true;
		// The sample is a root object, not a child of the Shop, and it starts hidden. Main's
		// listing only shows active objects.
		shop.sample = Label("Loading", null).gameObject;
		shop.sample.GetComponent<Text>().text = "LOADING";
		shop.sample.SetActive(false);

		shop.garage_parent = Make("Garage", t);
		Transform g = shop.garage_parent.transform;
		shop.lock_image = Picture("Lock", g, "lock").gameObject;
		shop.buy_button = Add<Button>("Buy", g).gameObject;
		shop.price_field = Make("PriceField", g);
		shop.price_label = Label("Price", shop.price_field.transform);
		shop.speed_label = Label("Speed", g);
		shop.power_label = Label("Power", g);
		shop.offroad_label = Label("Offroad", g);

		shop.upgrade_HUDs = Make("Upgrades", t, false);
		shop.speed_HUD = Upgrade("Speed", shop.upgrade_HUDs.transform);
		shop.power_HUD = Upgrade("Power", shop.upgrade_HUDs.transform);
		shop.offroad_HUD = Upgrade("Offroad", shop.upgrade_HUDs.transform);
	}

	/// <summary>
	/// The names follow the stat: for "Speed" they are SpeedHUD, UpgradeSpeed, SpeedGain,
	/// SpeedPriceField and SpeedPrice. A press "Shop UpgradeSpeed" checks the UpgradeSpeed button.
	/// </summary>
	static UpgradeHUD Upgrade(string stat, Transform parent) {
		UpgradeHUD hud = Add<UpgradeHUD>(stat + "HUD", parent);
		hud.buy_button = Add<Button>("Upgrade" + stat, hud.transform);
		hud.value_label = Label(stat + "Gain", hud.transform);
		hud.price_field = Make(stat + "PriceField", hud.transform);
		hud.price_label = Label(stat + "Price", hud.price_field.transform);
		return hud;
	}

	/// <summary>
	/// Cars are named Car1 to Car5 and all start inactive. GameController picks
	/// Vehicles[ActualCarID - 1].
	/// </summary>
	static void Game() {
		GameController game = Add<GameController>("GameController");
		game.Vehicles = Enumerable.Range(1, 5).Select(i => {
			CarScript car = Add<CarScript>("Car" + i, null, false);
			car.gameObject.AddComponent<VehicleParams>();
			car.gameObject.AddComponent<RCCCarControllerV2>();
			return car;
		}).ToArray();
		// The index equals the level, from 0 to 10. Mission 0 has no finish.
		game.missions = Enumerable.Range(0, 11).Select(Mission).ToArray();
		game.rcc_camera = Add<RCCCarCamera>("Camera");
		game.tutorial = Add<Tutorial>("Briefing", null, false);
		game.tutorial.label = game.tutorial.gameObject.AddComponent<Text>();

		LevelConditionHUD hud = game.condition_HUD = Add<LevelConditionHUD>("Condition", null, false);
		hud.label = hud.gameObject.AddComponent<Text>();
		hud.image = hud.gameObject.AddComponent<Image>();
		hud.barrels_img = new Sprite() { name = "hits" };
		hud.time_img = new Sprite() { name = "time" };

		WinScreenScript win = game.win_screen = Add<WinScreenScript>("WinScreen", null, false);
		win.label = Label("Bonus", win.transform);
		win.image = win.gameObject.AddComponent<Image>();
		win.anim = win.gameObject.AddComponent<Animator>();
		win.source = win.gameObject.AddComponent<AudioSource>();
		win.win = new Sprite() { name = "win" };
		win.loose = new Sprite() { name = "lose" };
		win.win_snd = new AudioClip();
		win.lose_snd = new AudioClip();

		MapScript map = Add<MapScript>("Map");
		map.map_camera = Make("MapCamera", null, false);
		map.map_layer = Picture("MapLayer", null, "map", false).gameObject;
	}

	/// <summary>
	/// Mission n starts at 0 0 0 and ends at 0 0 100n, with the limits that its briefing tells.
	/// </summary>
	static MissionData Mission(int level) {
		MissionData mission = Add<MissionData>("Mission" + level);
		mission.start = Make("Start" + level).transform;
		if (level > 0) {
			mission.finish = Make("Finish" + level).transform;
			mission.finish.position = new Vector3(0, 0, 100 * level);
		}
		// The reward grows with the level: level 8 pays 800.
		mission.reward = 100 * level;
		mission.time_challenge = new[] { 3, 6, 7, 8, 10 }.Contains(level);
		// Level 7 gets 180 seconds, level 8 gets 90, and every other level gets 300. The time only
		// matters for levels in the time-challenge list.
		mission.time = level == 7 ? 180 : level == 8 ? 90 : 300;
		// Levels 9 and 10 have a limit of 3 hits. Level 10 also has a time limit.
		mission.hit_challenge = level >= 9;
		mission.hits = 3;
		mission.waypoints = new Transform[0];
		return mission;
	}

	static void Main() {
		Register();
		// The first frame gives the booted objects their Start and Update.
		Application.LoadLevel("Boot");
		Application.Frame(0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Lines with fewer than two words are skipped without being echoed.
			if (w.Length < 2)
				continue;
			Console.WriteLine("> " + line);
			// For drive and hit the object is the second word, for other commands the first.
			// "drive Car1 0 0 800" targets Car1, and "Menu SetLevel 3" targets Menu.
			string name = w[w[0] == "drive" || w[0] == "hit" ? 1 : 0];
			GameObject target = GameObject.Find(name);
			if (w[0] == "wait") {
				// Each second becomes ten frames of 0.1 s: "wait 2.5" runs 25 frames.
				for (int i = (int)Math.Round(float.Parse(w[1]) * 10); i > 0; --i)
					Application.Frame(0.1f);
			} else if (target == null) {
				// An unknown object runs no frame and prints no screen.
				Console.WriteLine("  no object " + name);
				continue;
			} else if (w[0] == "drive") {
				target.transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
			} else if (w[0] == "hit") {
				target.SendMessage("OnCollisionEnter");
			} else {
				// A press reaches the game only through a button or toggle that can be pressed.
				GameObject ui = GameObject.Find(w[1] + (w.Length > 2 ? w[2] : string.Empty));
				// When no object is named by the joined words, or that object has no Selectable,
				// nothing blocks the press and the message is sent anyway. "Shop Activate" works
				// this way.
				Selectable control = ui == null ? null : ui.GetComponent<Selectable>();
				// activeInHierarchy also checks the parents, so a button under the inactive Shop
				// is refused.
				if (control != null && !(control.enabled && control.interactable && ui.activeInHierarchy)) {
					Console.WriteLine("  " + ui.name + " can't be pressed");
					continue;
				}
				// The toggle is flipped before the message, so the handler reads its new state.
				if (control is Toggle toggle)
					toggle.isOn = !toggle.isOn;
				// A third word is parsed as an int and passed to the method: "Menu SetLevel 3"
				// calls SetLevel(3).
				target.SendMessage(w[1], w.Length > 2 ? int.Parse(w[2]) : null);
			}
			// A zero-second frame runs any pending scene load, then Start and Update, without
			// advancing game time.
			Application.Frame(0);
			List<string> screen = new List<string>();
			// The listing covers components on active objects in creation order: labels with text
			// as "name: text", and images with a sprite as "name [sprite]".
			foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>()) {
				if (c is Text label && !string.IsNullOrEmpty(label.text))
					screen.Add(c.name + ": " + label.text.Replace("\n", " "));
				if (c is Image image && image.sprite != null)
					screen.Add(c.name + " [" + image.sprite.name + "]");
			}
			Console.WriteLine("  " + string.Join(" | ", screen));
		}
	}
}
