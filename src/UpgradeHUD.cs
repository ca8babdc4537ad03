/*
 * Shows one upgrade row. SetValue fills the value and price and enables buying; MaxedOut disables
 * the button, hides the price and shows Maxed Out.
 */
using UnityEngine.UI;
using UnityEngine;

public class UpgradeHUD : MonoBehaviour
{
	public Button buy_button;
	public Text value_label;
	public Text price_label;
	public GameObject price_field;

	public void SetValue(int price, int value) {
		value_label.text = value.ToString();
		price_label.text = price.ToString();
		buy_button.interactable = true;
		price_field.SetActive(true);
	}

	public void MaxedOut() {
		buy_button.interactable = false;
		price_field.SetActive(false);
		value_label.text = "Maxed Out";
	}
}
