/*
 * Holds one mission's data: its reward, start and finish points, optional hit-limit and time-limit
 * challenges with their limits, and a waypoint path.
 */
using UnityEngine;

public class MissionData : DataEntity
{
	public int reward;
	public Transform start;
	public Transform finish;
	public bool hit_challenge;
	public int hits;
	public bool time_challenge;
	public int time;
	public Transform[] waypoints;
}
