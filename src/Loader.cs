/*
 * Spawns the World prefab so it survives scene loads, removes this loader, then loads the Menu
 * scene.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
	public GameObject World;
	// Use this for initialization
	void Start ()
	{
		GameObject obj = (GameObject)Instantiate(World);
		DontDestroyOnLoad(obj);
		Destroy(gameObject);
		Application.LoadLevel("Menu");
	}
}
