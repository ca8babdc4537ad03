/*
 * Resets the object's world rotation to a fixed Euler angle every frame, so it never turns with
 * its parent.
 */
using UnityEngine;

public class MarkRotate : MonoBehaviour
{
	public Vector3 freez_rotation;

	void Update()
	{
		transform.eulerAngles = freez_rotation;
	}
}
