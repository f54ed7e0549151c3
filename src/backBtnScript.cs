/*
 * Lets the Escape key step back one scene: it quits from HomeScene, goes to HomeScene from
 * LevelSelectScene and to LevelSelectScene from GameScene.
 */
using UnityEngine;

public class backBtnScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		if(Application.loadedLevelName.Equals("HomeScene")){

			// Hides the leaderBoard object each time HomeScene starts.
			GameObject.Find("leaderBoard").SetActive(false);


			}

	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape)){

			if(Application.loadedLevelName.Equals("HomeScene")){

				Application.Quit();
			
				}else if(Application.loadedLevelName.Equals("LevelSelectScene")){
			
				Application.LoadLevel("HomeScene");
			}else if(Application.loadedLevelName.Equals("GameScene")){

				Application.LoadLevel("LevelSelectScene");
			}

		}
	
	}
}
