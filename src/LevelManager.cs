using UnityEngine;

public class LevelManager : MonoBehaviour {

	public GameObject[]levels;

	// Use this for initialization
	void Start () {

		//reseting total number of vriables for the current level
		GameManager.totalCheeseDropped = 0;
		// These statics survive scene loads, so they are cleared before each level starts.
		GameManager.totalCheeseReachedToLine = 0;

		//loading the level
		loadLevel();
		if(PlayerPrefs.GetInt("woodsIn"+GameManager.levelNo)<=0){
			PlayerPrefs.SetInt("woodsIn"+GameManager.levelNo,0);
		}
	
	}

	private void loadLevel(){
		// levelNo is 1-based, and levels must be listed in level order.
		Instantiate(levels[GameManager.levelNo-1], levels[GameManager.levelNo-1].transform.position, levels[GameManager.levelNo-1].transform.rotation);
	}

}
