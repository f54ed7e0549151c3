using UnityEngine;
using System.Collections;

public class LineCountManager : MonoBehaviour {

	public int totalCheese;

	// Use this for initialization
	void Start () {

		totalCheese = 0;
	
	}
	
	// Update is called once per frame
	void Update () {

		countTotalTouched();
	
	}

	//counting cheese touched the line if it is getting complete or not
	private void countTotalTouched(){
	
		totalCheese=0;

		GameObject[]cheeseGroup = GameObject.FindGameObjectsWithTag("cheese");

		if(cheeseGroup!=null){
			for(int i=0;i<cheeseGroup.Length;i++){
				if(cheeseGroup[i].GetComponent<cheeseScript>().isLineTouched){

					// A touched cheese that has dropped below y -1 no longer counts.
					if(cheeseGroup[i].transform.position.y > -1.0f){
	
					totalCheese++;
					}
				}

				GameManager.totalCheeseReachedToLine = totalCheese;
			}
			// This is the block count that GameOverManager scores coins against.
			GameManager.totalUsedCheese = cheeseGroup.Length;
		}

		if(totalCheese >= GameManager.totalCheeseCount[GameManager.levelNo-1]){

			StartCoroutine(Wait());
		}else{
			StopAllCoroutines();
		}
	}


	IEnumerator Wait()
	{
		yield return new WaitForSeconds(1.5f);

		Application.LoadLevel("LevelComplateScene");
	}

	//to know if the the cheese went pass the line
	void OnTriggerStay2D(Collider2D other) {


		// Only a cheese that is almost at rest (vertical speed within ±0.3) inside the trigger
		// gets marked, and a slack cheese never does.
		if(other.rigidbody2D.velocity.y<0.3f){

		if(other.rigidbody2D.velocity.y > -0.3f){

		if(other.gameObject.tag.Equals("cheese") && !other.gameObject.GetComponent<cheeseScript>().isSlackCheese){

			other.gameObject.GetComponent<cheeseScript>().isLineTouched = true;

			}
		}

	}
}
}
