using UnityEngine;

public class CarScript : MonoBehaviour
{
	/// <summary>
	/// Hands the car's VehicleParams, raised by its bought upgrades, to its controller, and puts the
	/// camera on it.
	/// </summary>
	public void Setup(CarData data, RCCCarCamera rcc_camera) {
		VehicleParams p = GetComponent<VehicleParams>();
		RCCCarControllerV2 controller = GetComponent<RCCCarControllerV2>();
		controller.engine = p.Engine * data.PowerValue;
		controller.max_speed = p.Speed * data.SpeedValue;
		controller.offroad_force = p.offroad_force * data.OffroadValue;
		controller.mass = p.Mass;
		controller.down_force = p.DownForce;

		rcc_camera.playerCar = transform;
		rcc_camera.height = p.camera_height;
		rcc_camera.distance = p.camera_dist;
	}

	void OnCollisionEnter() {
		if (LevelConditionHUD.Instance != null) {
			LevelConditionHUD.Instance.BreakBarrel();
		}
	}
}
