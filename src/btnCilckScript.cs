using UnityEngine;

public class btnCilckScript : MonoBehaviour {

	public AudioClip btnClickSound;

	//scale change for tap animation
	float scale=0.2f;

	void OnMouseDown(){

		//scale down animation while tapping
		gameObject.transform.localScale-=new Vector3(scale,scale,scale);

	}

	/// <summary>
	/// Release adds back the 0.2 taken on press, so the scale is restored only when press and
	/// release come in pairs.
	/// </summary>
	void OnMouseUp(){

		//scale up animation while releasing
		gameObject.transform.localScale+=new Vector3(scale,scale,scale);

		// A value of 0 means sound is on, because an unset key reads as 0.
		if(PlayerPrefs.GetInt("isSoundOn")==0){
			AudioSource.PlayClipAtPoint(btnClickSound, Camera.main.transform.position);
		}

		if(gameObject.name.Equals("homeBtn")){

			//to open home scene
			Application.LoadLevel("HomeScene");
			}else if(gameObject.name.Equals("restartBtn")){

			//to restart the current level
				Application.LoadLevel("GameScene");
				}else if(gameObject.name.Equals("playBtn")){

			//to play the levels
					Application.LoadLevel("LevelSelectScene");
					}else if(!gameObject.name.Equals("leaderBoard")){
						// leaderBoard and any unlisted name fall through here without loading a
						// scene.
						if(gameObject.name.Equals("nextBtn")){

						//to incremet the level number
							GameManager.levelNo ++;
				
				//if the last level is completed then it will replay fromthe first level
							if(GameManager.levelNo > 46)
							{
								GameManager.levelNo = 1;

							}
						
							Application.LoadLevel("GameScene");
						}
					}
		
	}

}
