using UnityEngine;
using System.Collections;

public class GameOverManager : MonoBehaviour {

	public GameObject[]coins;
	private int totalCoinsEarned;

	// Use this for initialization
	void Start () {

		for(int i=0;i<coins.Length;i++){
			coins[i].SetActive(false);
		}

		//checking number of coins to be awarded as per the woods used while completing the level

		if(GameManager.totalUsedCheese<=GameManager.minCubeCount[GameManager.levelNo-1]){
			// Level 1 has a minimum of 7: 7 or fewer blocks earn 3 coins, 8 to 12 earn 2, and 13
			// or more earn 1.
			totalCoinsEarned = 3;
		}else if(GameManager.totalUsedCheese<=GameManager.minCubeCount[GameManager.levelNo-1]+5){
			totalCoinsEarned=2;
		}else{
			totalCoinsEarned=1;
		}

		//saving total coin count
		if(PlayerPrefs.GetInt(""+GameManager.levelNo)<totalCoinsEarned){
			PlayerPrefs.SetInt(""+GameManager.levelNo,totalCoinsEarned);
		}

		//saving total woods count used in the current level if the level is already completed with less woods or first time play
		if(PlayerPrefs.GetInt("woodsIn"+GameManager.levelNo)==0){
			// An unset or zero best counts as none yet, so the first completion is always stored.
			PlayerPrefs.SetInt("woodsIn"+GameManager.levelNo,GameManager.totalUsedCheese);
		}else if(PlayerPrefs.GetInt("woodsIn"+GameManager.levelNo)>GameManager.totalUsedCheese){
			PlayerPrefs.SetInt("woodsIn"+GameManager.levelNo,GameManager.totalUsedCheese);
		}
		StartCoroutine(Wait());
		
	}
	
	//to show coins rewarded with some delay
	IEnumerator Wait ()
	{
		int i=0;
		// Coins appear 0.2 s apart; coins needs at least 3 entries.
		while(i<totalCoinsEarned){
			yield return new WaitForSeconds(0.2f);
			coins[i].SetActive(true);
			i++;
		}
		
	}
}
