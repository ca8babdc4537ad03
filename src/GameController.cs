/*
 * Runs one mission of the game scene. Start reads the chosen level and car from StaticData, moves
 * that car to the mission's start, configures it and the camera, and hooks the condition HUD's hit
 * and time limits to Lose. Update then checks each frame whether the car has come within
 * finish_distance of the finish, and pays the reward once. The over flag lets only the first of a
 * win or a loss take effect; later frames and later losses do nothing.
 */
using UnityEngine;

/// <summary>
/// Game scene: places the chosen car at the chosen mission's start and decides the mission once.
/// missions is indexed by level; 0 is free ride, which has no finish.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController Instance;

	public CarScript[] Vehicles;
	public MissionData[] missions;
	public RCCCarCamera rcc_camera;
	public Tutorial tutorial;
	public LevelConditionHUD condition_HUD;
	public WinScreenScript win_screen;
	/// <summary>
	/// A win needs the car this close to the finish: a finish at z 800 and the car at z 797 are 3
	/// apart, so the mission is won.
	/// </summary>
	public float finish_distance = 5;

	private MissionData mission;
	private Transform car;
	private bool over;

	void Awake() {
		Instance = this;
		StaticData.Init();
	}

	void Start() {
		mission = missions[StaticData.ActualLevel];
		// Car ids count from 1, so id 2 takes Vehicles[1].
		CarScript vehicle = Vehicles[StaticData.ActualCarID - 1];
		car = vehicle.transform;
		car.SetParent(null);
		car.position = mission.start.position;
		vehicle.gameObject.SetActive(true);
		vehicle.Setup(StaticData.GetCarData(StaticData.ActualCarID), rcc_camera);

		if (mission.hit_challenge) {
			condition_HUD.OnBarrelsGone += Lose;
			condition_HUD.ActivateBarrels(mission.hits);
		}
		if (mission.time_challenge) {
			condition_HUD.OnTimeGone += Lose;
			condition_HUD.ActivateTime(mission.time);
		}
		tutorial.Init();
	}

	void Update() {
		if (over || mission.finish == null || Vector3.Distance(car.position, mission.finish.position) > finish_distance)
			return;
		over = true;
		StaticData.gold += mission.reward;
		// Only winning the newest open level opens the next, and never past the last mission. With
		// 11 missions, winning level 10 leaves LastLevel at 10.
		if (StaticData.ActualLevel == StaticData.LastLevel && StaticData.ActualLevel + 1 < missions.Length) {
			StaticData.LastLevel ++;
		}
		StaticData.Save();
		win_screen.ShowWin(mission.reward);
	}

	void Lose() {
		if (over)
			return;
		over = true;
		win_screen.ShowLoose();
	}

	public void Pause() {
		Time.timeScale = 0;
	}

	public void Resume() {
		Time.timeScale = 1;
	}

	public void Menu() {
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}
}
