using UnityEngine.UI;
using UnityEngine;

public class LevelButton : MonoBehaviour
{
	public Button button;
	public GameObject lock_image;

	/// <summary>
	/// Makes the level's button pressable and hides its lock.
	/// </summary>
	public void Unlock() {
		button.interactable = true;
		lock_image.SetActive(false);
	}
}
