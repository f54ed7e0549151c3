using UnityEngine;

public class levelBtnClick_Script_NGUI : MonoBehaviour {

	public GameObject[] coins;
	bool isOpen;
	public AudioClip btnClickSound;
	public GameObject woodLabel;

	int totalCoinsEarnrd;

	// Use this for initialization
	void Start () {

		//locked plate sprite initially
		gameObject.GetComponent<UIButton>().normalSprite = "lockPlate";

		//level1 is always open
		if(gameObject.name.Equals("1")){

			gameObject.GetComponent<UISprite>().spriteName="openPlate";
			gameObject.GetComponent<UIButton>().normalSprite = "openPlate";
		}

		//checking how much level is completed by the user 

		for(int i=1;i<=46;i++){

			// The first level with no saved coins becomes currentLevel, so one level past the last
			// completed run is unlocked. If all 46 have coins, the stored value is kept.
			if(PlayerPrefs.GetInt(""+i)==0){
				PlayerPrefs.SetInt("currentLevel",i);
				break;
			}

		}
       
		//progress is disabled initially
		for(int i=0;i<coins.Length;i++){
			coins[i].SetActive(false);
		}

		if(PlayerPrefs.GetInt("currentLevel")==0){
			PlayerPrefs.SetInt("currentLevel",1);
		}

		//showing evel open symbol if the same is completed

		int levelNo = int.Parse(gameObject.name);


		// Button names must be level numbers, because int.Parse throws on anything else.
		if(PlayerPrefs.GetInt("currentLevel")>=int.Parse(gameObject.name)){

		//level is open
			isOpen = true;

			//show open plate
			gameObject.GetComponent<UISprite>().spriteName="openPlate";
			gameObject.GetComponent<UIButton>().normalSprite = "openPlate";

			//progress

			for(int i=0;i<PlayerPrefs.GetInt(""+levelNo);i++){
				coins[i].SetActive(true);
			}

		//set wood count

			if(PlayerPrefs.GetInt(""+levelNo)>0){
				// The best block count is shown only for levels that have saved coins, which means
				// completed levels.
				woodLabel.GetComponent<UILabel>().text=PlayerPrefs.GetInt("woodsIn"+levelNo)+"";

			}
		}

	}
	
	//to play the game

	public void playLevel(){

		if(isOpen){
			GameManager.levelNo = int.Parse(gameObject.name);
			Application.LoadLevel("GameScene");
		}

	}
	
}
