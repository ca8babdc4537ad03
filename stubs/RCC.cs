// Stand-in for the car controller and camera of a vehicle asset that can't be had here: it only keeps
// the values that the game hands on. Nothing drives and nothing follows the car.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
	public float height;
	public float distance;
}

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool mobileController;
	public float engine;
	public float max_speed;
	public float mass;
	public float down_force;
	public float offroad_force;
}
