/*
 * Shows or hides the map camera and map overlay together, and pauses or resumes the game through
 * GameController.Instance to match.
 */
using UnityEngine;

public class MapScript : MonoBehaviour
{

	public GameObject map_camera;
	public GameObject map_layer;

	public void ActivateMap(bool value) {
		map_camera.SetActive(value);
		map_layer.SetActive(value);

		if (value) {
			GameController.Instance.Pause();
		} else {
			GameController.Instance.Resume();
		}
	}
}
