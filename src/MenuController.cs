/*
 * Runs the main menu. Awake runs StaticData.Init, buttons set the chosen level or start a free
 * ride, and CheckLevels unlocks level buttons up to the last reached level.
 */
using UnityEngine.UI;
using UnityEngine;

public class MenuController : MonoBehaviour
{
	public LevelButton[] levels;

	void Awake() {
		StaticData.Init();
	}

	public void SetLevel(int lvlID) {
		StaticData.ActualLevel = lvlID;
	}

	public void StartFreeRide() {
		StaticData.ActualLevel = 0;
		StaticData.ActualCarID = 1;
		Application.LoadLevelAsync("Game");
	}

	public void CheckLevels() {
		// Unlocks buttons 0 to LastLevel-1, e.g. LastLevel 3 unlocks the first three.
		for (int i = 0 ; i < StaticData.LastLevel ; ++i) {
			levels[i].Unlock();
		}
	}

	[ContextMenu("RESET")]
	public void ClearData() {
		// Only clears stored prefs; the StaticData already in memory keeps its values.
		PlayerPrefs.DeleteAll();
	}

	[ContextMenu("Gold")]
	private void AddGold() {
		StaticData.gold += 10000;
	}
}
