/*
 * Keeps the game's global state and stores it in PlayerPrefs. Init builds one CarData per
 * CarsUpgrades entry and then loads: saved data replaces the defaults, or LoadDefault writes fresh
 * ones. Save writes the cars as comma-joined CarData strings, plus gold, the last reached level
 * and the first-run flag. CarData holds one car's bought flag and three upgrade levels, stored as
 * "bought|speed|power|offroad".
 */
using UnityEngine;

public class StaticData
{
	public static int ActualLevel;
	public static int ActualCarID;

	private const string _gold = "gold";
	private const string _level = "level";
	private const string _cars = "cars data";
	private const string _first_time = "first time";
	/// <summary>
	/// Guards Init so repeated calls, such as each menu Awake, do not rebuild or reload.
	/// </summary>
	private static bool loaded = false;
	public static bool first_time = true;
	public static int gold = 0;
	public static int LastLevel = 1;
	public static CarData[] CarsData;
	
	/// <summary>
	/// Entry i belongs to car ID i+1 and sets its purchase price and per-level tables.
	/// </summary>
	public static CarUpgrades[] CarsUpgrades = new CarUpgrades[] {
		new CarUpgrades() {
			// The first car is free; the last entry's int.MaxValue price is treated by Shop as not
			// for sale.
			price = 0,
			speed_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			power_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			offroad_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			updrage_prices = new int[] {100, 200, 300, 400, 500}
		}, 
		new CarUpgrades() {
			price = 5000,
			speed_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			power_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			offroad_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			updrage_prices = new int[] {100, 200, 300, 400, 500}
		}, 
		new CarUpgrades() {
			price = 10000,
			speed_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			power_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			offroad_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			updrage_prices = new int[] {100, 200, 300, 400, 500}
		}, 
		new CarUpgrades() {
			price = 15000,
			speed_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			power_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			offroad_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			updrage_prices = new int[] {100, 200, 300, 400, 500}
		}, 
		new CarUpgrades() {
			price = int.MaxValue,
			speed_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			power_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			offroad_values = new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f},
			updrage_prices = new int[] {100, 200, 300, 400, 500}
		} 
	};


	public static void Init() {
		if (loaded)
			return;
		CarsData = new CarData[CarsUpgrades.Length];

		for (int i = 0 ; i < CarsData.Length ; ++i) {
			CarsData[i] = new CarData(CarsUpgrades[i]);
		}
		Load();
		loaded = true;
	}

	public static bool Loaded { get { return loaded; } }

	/// <summary>
	/// IDs are 1-based: ID 1 returns CarsData[0].
	/// </summary>
	public static CarData GetCarData(int ID) {
		return CarsData[ID - 1];
	}

	public static void Save() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0 ; i < CarsData.Length ; ++i) {
			// Joins entries with no trailing comma, e.g. "True|0|0|0,False|2|1|0".
			sb.Append(CarsData[i].ToString() + (i == CarsData.Length - 1 ? string.Empty : ","));
		}
		PlayerPrefs.SetString(_cars, sb.ToString());
		PlayerPrefs.SetInt(_gold, gold);
		PlayerPrefs.SetInt(_level, LastLevel);
		PlayerPrefs.SetInt(_first_time, first_time ? 1 : 0);
	}

	public static void LoadDefault() {
		LastLevel = 1;
		gold = 0;
		first_time = true;
		// Needs CarsData built already, which Init does before calling Load.
		CarsData[0].bought = true;
		Save();
	}

	public static void Load() {
		// A saved cars key is taken to mean a save exists; gold, level and flag then read 0 if
		// their own keys are missing.
		if (!PlayerPrefs.HasKey(_cars)) {
			LoadDefault();
			return;
		}
		gold = PlayerPrefs.GetInt(_gold);
		LastLevel = PlayerPrefs.GetInt(_level);
		first_time = PlayerPrefs.GetInt(_first_time) == 1;

		string[] cars = PlayerPrefs.GetString(_cars).Split(',');
		// Saved entries are paired with CarsUpgrades by index, so the saved count must not exceed
		// CarsUpgrades.Length.
		CarsData = new CarData[cars.Length];

		for (int i = 0 ; i < CarsData.Length ; ++i) {
			CarsData[i] = CarData.Parse(cars[i], CarsUpgrades[i]);
		}
	}
}

public class CarData
{
	public CarUpgrades upgrades;
	public bool bought;
	public int speed_level;
	public int power_level;
	public int offroad_level;

	private static char[] separator = new char[] { '|' };

	/// <summary>
	/// Each level adds this much to a multiplier starting at 1.0, e.g. level 3 gives 1.3.
	/// </summary>
	public static float value_step = 0.1f;
	public static int price_step = 100;

	public CarData(CarUpgrades upgrades) {
		this.upgrades = upgrades;

		bought = false;
		speed_level = 0;
		power_level = 0;
		offroad_level = 0;
	}

	public override string ToString() {
		// bool formats as True or False, which bool.Parse in Parse reads back.
		return string.Format("{0}|{1}|{2}|{3}", bought, speed_level, power_level, offroad_level);
	}

	/// <summary>
	/// Expects four |-separated fields; the upgrade table comes from the argument, not the string.
	/// </summary>
	public static CarData Parse(string data, CarUpgrades ref_upgrades) {
		string[] sub = data.Split(separator);

		return new CarData(ref_upgrades) {
			bought = bool.Parse(sub[0]),
			speed_level = int.Parse(sub[1]),
			power_level = int.Parse(sub[2]),
			offroad_level = int.Parse(sub[3])
		};
	}

	public float SpeedValue { get { return 1.0f + speed_level * value_step ; } }
	public float PowerValue { get { return 1.0f + power_level * value_step; } }
	public float OffroadValue { get { return 1.0f + offroad_level * value_step; } }
}
