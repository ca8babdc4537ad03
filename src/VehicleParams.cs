/*
 * Holds tunable vehicle values: engine, speed, mass, downforce, camera height and distance, and
 * offroad force, each with a default.
 */
using UnityEngine;

public class VehicleParams : DataEntity
{

	public float Engine = 3000;
	public float Speed = 200;
	public float Mass = 1000;
	public float DownForce = 25;
	public float camera_height = 8;
	public float camera_dist = 8;
	public float offroad_force = 7000;

}
