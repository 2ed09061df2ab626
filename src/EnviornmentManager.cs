/*
 * Keeps a ring of environment pieces. Awake shows one at random. Each ShowNextEnvSlice call moves
 * the next piece in array order to the next z slot, SpawnDistance further on, and activates it.
 * DisablePreviousEnvSlice then hides the piece that was current before that call.
 */
using UnityEngine;

public class EnviornmentManager : MonoBehaviour {

	//User Inputs Here
	public GameObject[] EnviornmentPrefabs;
	public float SpawnDistance = 500f;

	//Priviate Variables
	private int prefabID;
	private int LastPrefabID = -1;
	private float NextSpawnPostion;
	private float RelativeDistance;
	private float LastRegisteredDistance;

	//Singleton Object
	public static EnviornmentManager EnvManagerRef;

	void Awake(){

		EnvManagerRef = this;
		EnviornmentPrefabs [0].SetActive (false);
		// The int overload of Random.Range excludes its upper bound, so the start index is 0 to
		// Length-2.
		prefabID = Random.Range (0, EnviornmentPrefabs.Length - 1);
		EnviornmentPrefabs [prefabID].SetActive (true);

	}

	void Start () {
		//Specify Distance Between Each Prefab Piece
		NextSpawnPostion += SpawnDistance;
		

	}

	public void ShowNextEnvSlice(){

		LastPrefabID = prefabID;
		prefabID++;
		// Wraps to 0 after the last piece.
		if (prefabID >= EnviornmentPrefabs.Length)
			prefabID = 0;

		Vector3 pos = EnviornmentPrefabs [prefabID].transform.position;
		pos.z = NextSpawnPostion;
		EnviornmentPrefabs [prefabID].transform.position = pos;


		EnviornmentPrefabs [prefabID].SetActive (true);

		NextSpawnPostion += SpawnDistance;

	}

	public void DisablePreviousEnvSlice(){
		if (LastPrefabID >= 0)
			EnviornmentPrefabs [LastPrefabID].SetActive (false);
	}

}
