/*
 * Spawns one copy of the world prefab when the scene starts.
 */
using UnityEngine;

public class InitWorld : MonoBehaviour {

	public GameObject world;

	
	void Start () {
		Instantiate(world);	
	}
}
