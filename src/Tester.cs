/*
 * Sets up the game scene for testing. Awake detaches and enables the vehicle chosen by CAR, points
 * the camera at it, picks mobile or PC control and places it at the first mission's start. Pause,
 * Resume and Restart work through Time.timeScale. D_R_Swap moves the drive/reverse knob and swaps
 * the pedals. Update draws the first mission's waypoint path as debug lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tester : MonoBehaviour
{
	public bool PC;

	[Range(1, 4)]
	public int CAR;

	public RectTransform DR_Knob;

	public CarScript[] Vehicles;

	public RCCCarCamera rcc_camera;
	public GameObject gas_pedal;
	public GameObject brake_pedal;

	public MissionData[] missions;

	public float DR_Knob_Offset = 30;
	private RCCCarControllerV2 player_car;
	private Vector2 tmpVect2 = new Vector2();

	bool d_on = true;
	void Awake() {
		// CAR runs from 1 to 4 and maps to the 0-based index of Vehicles.
		int i = CAR - 1;
		Vehicles[i].transform.SetParent(null);

		rcc_camera.playerCar = Vehicles[i].transform;
		rcc_camera.transform.position = Vehicles[i].transform.position;

		Vehicles[i].gameObject.SetActive(true);

		player_car = Vehicles[i].GetComponent<RCCCarControllerV2>();
		player_car.mobileController = !PC;

		player_car.transform.position = missions[0].start.position;


	}

	public void Restart() {
		// timeScale is global and survives scene loads, so it is reset first; otherwise the
		// reloaded scene would start frozen.
		Time.timeScale = 1;
		Application.LoadLevel("Game");
	}

	public void Pause() {
		Time.timeScale = 0;
	}

	public void Resume() {
		Time.timeScale = 1;
	}

	/// <summary>
	/// d_on starts true, so the first call switches to reverse: the knob drops by DR_Knob_Offset
	/// and the brake pedal replaces the gas pedal.
	/// </summary>
	public void D_R_Swap() {
		d_on = !d_on;
		if (d_on) {
			tmpVect2.y = DR_Knob_Offset;
			gas_pedal.SetActive(true);
			brake_pedal.SetActive(false);
		}
		else { 
			tmpVect2.y = -DR_Knob_Offset;
			gas_pedal.SetActive(false);
			brake_pedal.SetActive(true);
		}
		DR_Knob.anchoredPosition = tmpVect2;
	}

	void Update() {
		// Draws one segment per pair of neighbouring waypoints, so n waypoints give n-1 lines.
		for (int i = 0 ; i < missions[0].waypoints.Length - 1 ; ++i) {
			Debug.DrawLine(missions[0].waypoints[i].position, missions[0].waypoints[i + 1].position, Color.blue);	
		}
	}
	
}
