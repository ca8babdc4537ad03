/*
 * Runs the garage screen, where the player browses, buys and upgrades cars. selectedCar is a
 * 1-based car ID, used both for carModels (index ID-1) and for StaticData.GetCarData. Browsing,
 * buying and upgrading each change state and then call SetValues, which redraws labels, buttons
 * and upgrade rows from that car's CarData. Purchases deduct StaticData.gold and call
 * StaticData.Save. SetCar stores the choice and loads the Game scene.
 */
using UnityEngine.UI;
using UnityEngine;

public class Shop : MonoBehaviour
{

	public GameObject message;
	public GameObject sample;
	public GameObject price_field;
	public GameObject models_parent;
	public GameObject buy_button;
	public GameObject lock_image;
	public GameObject garage_parent;
	public GameObject upgrade_HUDs;

	public Toggle upgrade_toggle;

	public Text gold_label;
	public Text price_label;
	public Text speed_label;
	public Text power_label;
	public Text offroad_label;

	/// <summary>
	/// Starts at 1, matching car model index 0.
	/// </summary>
	private int selectedCar = 1;
	/// <summary>
	/// NextCar stops enabling the next button once selectedCar reaches this value.
	/// </summary>
	private int maxCars = 5;

	public UpgradeHUD speed_HUD;
	public UpgradeHUD power_HUD;
	public UpgradeHUD offroad_HUD;

	public Button go_button;
	public Button prevCar, nextCar;
	public GameObject[] carModels;

	public void Activate() {
		gold_label.text = StaticData.gold.ToString();
		models_parent.SetActive(true);

		// With ActualCarID 0, only the stored ID is set to 1; the model on display and the arrow
		// buttons stay as they were.
		if(StaticData.ActualCarID == 0) {
			StaticData.ActualCarID = 1;
		} else {  
			carModels[selectedCar -1].SetActive(false);
			selectedCar = StaticData.ActualCarID;
			carModels[selectedCar - 1].SetActive(true);
		if(selectedCar == 1) {
			prevCar.interactable = false;
			nextCar.interactable = true;
		}  else if(selectedCar == carModels.Length) {
			prevCar.interactable = true;
			nextCar.interactable = false;
		}  else {
			prevCar.interactable = true;
			nextCar.interactable = true;
		}
		}
		
		// Always opens on the garage view; UpgradeScreenSwap is called by hand so the panels
		// follow the toggle.
		if (!upgrade_toggle.isOn) {
			upgrade_toggle.isOn = true;
			UpgradeScreenSwap();
		}

		SetValues();

		gameObject.SetActive(true);
	}

	private void SetValues() {
		CarData data = StaticData.GetCarData(selectedCar);

		lock_image.SetActive(!data.bought);
		buy_button.SetActive(!data.bought);
		// Buyable only when gold covers the price; with an int.MaxValue price this can never be
		// true.
		buy_button.GetComponent<Button>().interactable = StaticData.gold >= data.upgrades.price;
		// int.MaxValue marks a car that is not for sale, so its price field stays hidden even
		// while unbought.
		if (data.upgrades.price == int.MaxValue) {
			price_field.SetActive(false);
		} else {
			price_field.SetActive(!data.bought);
		}
		
		upgrade_toggle.interactable = data.bought;
		go_button.enabled = data.bought;

		price_label.text = data.upgrades.price.ToString();
		gold_label.text = StaticData.gold.ToString();

		// Shows each stat as a percentage of its table, e.g. level 2 of 5 values gives
		// (int)(0.4*100) = 40.
		speed_label.text = ((int)(((float)data.speed_level / data.upgrades.speed_values.Length) * 100)).ToString();
		power_label.text = ((int)(((float)data.power_level / data.upgrades.power_values.Length) * 100)).ToString();
		offroad_label.text = ((int)(((float)data.offroad_level / data.upgrades.offroad_values.Length) * 100)).ToString();

		RefreshUpgredeHUDs(data);
	}

	public void SetCar() {
		StaticData.ActualCarID = selectedCar;
		Application.LoadLevelAsync("Game");
		sample.SetActive(true);
	}

	public void Buy() {
		CarData data = StaticData.GetCarData(selectedCar);
		
		if (data.upgrades.price <= StaticData.gold) {
			// Writes through CarsData, the same object GetCarData returned.
			StaticData.CarsData[selectedCar - 1].bought = true;
			StaticData.gold -= data.upgrades.price;
			SetValues();
		} else {
			// When gold is short nothing changes, but Save below still runs.
			print("NEM");
		}
		StaticData.Save();
	}

	public void NextCar() {
		carModels[selectedCar -1].SetActive(false);
		selectedCar ++;
		carModels[selectedCar - 1].SetActive(true);
		prevCar.interactable = true;
		if(selectedCar == maxCars) {
			nextCar.interactable = false;
		}
		SetValues();

	}

	public void PrevCar() {
		carModels[selectedCar -1].SetActive(false);
		selectedCar --;
		carModels[selectedCar - 1].SetActive(true);
		nextCar.interactable = true;
		if(selectedCar == 1) {
			prevCar.interactable = false;
		}
		SetValues();
	}

	public void UpgradeScreenSwap() {
		if (upgrade_toggle.isOn) {
			garage_parent.SetActive(true);
			upgrade_HUDs.SetActive(false);
		} else {
			garage_parent.SetActive(false);
			upgrade_HUDs.SetActive(true);
		}
	}

	public void UpgradeSpeed() {
		CarData data = StaticData.GetCarData(selectedCar);
		// The price comes from the current level, e.g. level 0 costs updrage_prices[0] = 100. At
		// max level the index would be past the end, and RefreshUpgredeHUDs disables that row's
		// button at that point.
		int price = data.upgrades.updrage_prices[data.speed_level];
		// CarData is a class, so the ref reaches the stored level field itself.
		UpgradeAux(ref data.speed_level, price);
	}

	public void UpgradePower() {
		CarData data = StaticData.GetCarData(selectedCar);
		int price = data.upgrades.updrage_prices[data.power_level];
		UpgradeAux(ref data.power_level, price);
	}

	public void UpgradeOffroad() {
		CarData data = StaticData.GetCarData(selectedCar);
		int price = data.upgrades.updrage_prices[data.offroad_level];
		UpgradeAux(ref data.offroad_level, price);
	}

	/// <summary>
	/// Returns with no feedback when gold is short. Otherwise it raises the level, deducts gold,
	/// redraws and saves.
	/// </summary>
	private void UpgradeAux(ref int level, int price) {
		if (price > StaticData.gold)
			return;
		level ++;
		StaticData.gold -= price;
		SetValues();
		StaticData.Save();
	}

	private void RefreshUpgredeHUDs(CarData data) {
		// Each row shows the next level's price and the step per level as a percentage, 1/5*100 =
		// 20 for five values; when the level equals the table length the row shows Maxed Out.
		if (data.speed_level == data.upgrades.speed_values.Length) {
			speed_HUD.MaxedOut();
		} else
			speed_HUD.SetValue(data.upgrades.updrage_prices[data.speed_level], (int)((1.0f / data.upgrades.speed_values.Length) * 100));
		if (data.power_level == data.upgrades.power_values.Length) {
			power_HUD.MaxedOut();
		} else
			power_HUD.SetValue(data.upgrades.updrage_prices[data.power_level], (int)((1.0f / data.upgrades.power_values.Length) * 100));
		if (data.offroad_level == data.upgrades.offroad_values.Length) {
			offroad_HUD.MaxedOut();
		} else
			offroad_HUD.SetValue(data.upgrades.updrage_prices[data.offroad_level], (int)((1.0f / data.upgrades.offroad_values.Length) * 100));
	}
}
